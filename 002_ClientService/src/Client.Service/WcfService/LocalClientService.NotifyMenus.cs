/*
 * Builds the menu models for the client shell: the main menu's submenus, the tray (notify) menus
 * for logged-in and logged-out states, and the file-type filter list. It also provides a helper
 * that reveals or opens a translated file. Headers are read from LanguageManager.Lang on each
 * call, so a rebuilt menu follows the current UI language. SetSetMenuCom fills the Items of
 * entries already in the list it is given, may narrow and reorder them from
 * CacheService.Current.CustomSubMenus, and appends the system submenu to
 * CacheService.Current.Menus. The notify menu builders return a fresh list on each call, with tags
 * ending in 1 for the logged-in menu and 0 for the logged-out one.
 */
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        /// <summary>
        /// Fills, in place, the Items of known top-level entries in main, found by Tag:
        /// translatemode always, and uilang, account, sys and doublelang only when such an entry
        /// exists. For a custom build, each group's default submenu can be replaced by the tag list
        /// that CustomSubMenus gives for that group.
        /// </summary>
        private void SetSetMenuCom(List<MenuInfo> main)
        {
            // synctool carries the checkupdate tag and, with logout and about, makes up the
            // default account submenu.
            MenuInfo synctool = new MenuInfo()
            {
                Tag = "checkupdate",
                Header = LanguageManager.Lang.StringMenu_CheckUpdate,
            };
            MenuInfo logout = new MenuInfo()
            {
                Tag = "logout",
                Header = LanguageManager.Lang.StringMenu_Logout,
            };
            MenuInfo about = new MenuInfo()
            {
                Tag = "about",
                Header = LanguageManager.Lang.StringMenu_About + (CacheService.Current.IsForeignVersion && CacheService.Current.SepicalLang == "en-US" ? " TELBEZO" : ""),
            };
            MenuInfo translatereport = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_TranslateReport,
                ImgUrl = "/Client.Common;component/Images/Menu/translatereport.png",
                Tag = "translatereport"
            };
            MenuInfo changepw = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_ModifyPassword,
                ImgUrl = "/Client.Common;component/Images/Menu/changepw.png",
                Tag = "changepw"
            };
            MenuInfo sysset = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_Settings,
                ImgUrl = "/Client.Common;component/Images/Menu/set.png",
                Tag = "set"
            };
            MenuInfo floatset = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_CloseDoubleLang,
                Tag = "closedl"
            };
            MenuInfo sourceset = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_DoubleLangSourceBefore,
                Tag = "beforedl"
            };
            MenuInfo targeaset = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_DoubleLangTargetBefore,
                Tag = "afterdl"
            };
            MenuInfo china = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringFlags_ZS ?? "",
                Tag = "zhCN"
            };
            // Outside the China region each language entry also shows that language's own name in
            // parentheses. Inside China the localized name is used alone.
            china.Header += CountryBase.CountryRegion == CountryRegion.China ? "" : "(简体中文)";
            MenuInfo korean = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringFlags_KO ?? "",
                Tag = "koKR"
            };

            korean.Header += CountryBase.CountryRegion == CountryRegion.China ? "" : "(한국어)";
            MenuInfo english = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringFlags_EN ?? "",
                Tag = "enUS"
            };
            english.Header += CountryBase.CountryRegion == CountryRegion.China ? "" : "(English)";

            MenuInfo exactmode = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_ExactMode,
                Tag = "exactmode"
            };
            MenuInfo normalmode = new MenuInfo()
            {
                Header = LanguageManager.Lang.StringMenu_NormalMode,
                Tag = "normalmode"
            };
            // There is no Any check before this line. main must contain an entry tagged
            // translatemode, because FirstOrDefault would return null and the assignment would
            // throw. Every Tag in main must also be non-null for Tag.ToString() to work.
            main.FirstOrDefault(T => T.Tag.ToString() == "translatemode").Items = new List<MenuInfo>
            {
                    exactmode,
                    normalmode
            };
            if (main.Any(T => T.Tag.ToString() == "uilang"))
            {
                var uilangitems = new List<MenuInfo>
            {
                   china,
                   korean,
                   english
            };
                // Customization applies only when IsCustom is set and CustomSubMenus is non-empty;
                // otherwise the three default languages stay.
                if (CacheService.Current.IsCustom && !string.IsNullOrEmpty(CacheService.Current.CustomSubMenus))
                {
                    // CustomSubMenus holds groups separated by '_', each written as group:tag,tag.
                    // Only the first group named uilang is used. An entry with that name but no
                    // colon would fail when element [1] is read.
                    if (CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "uilang").Any())
                    {
                        var customsubmenus = CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "uilang").First().Split(':')[1].Split(',').ToList();
                        // Keeps the custom tags that match a default item, in the order the custom
                        // string lists them, and builds new MenuInfo objects that copy only Header
                        // and Tag. Example: uilang:enUS,zhCN,xxXX gives English then Chinese; xxXX
                        // is dropped and Korean is left out. A tag listed twice gives two items.
                        uilangitems = customsubmenus.Where(T => uilangitems.Any(Y => Y.Tag.ToString() == T)).Select(T => new MenuInfo { Header = uilangitems.First(Y => Y.Tag.ToString() == T).Header, Tag = uilangitems.First(Y => Y.Tag.ToString() == T).Tag }).ToList();
                        uilangitems = uilangitems.Where(t => customsubmenus.Contains(t.Tag.ToString())).ToList();
                    }
                }
                main.FirstOrDefault(T => T.Tag.ToString() == "uilang").Items = uilangitems;
            }
            if (main.Any(T => T.Tag.ToString() == "account"))
            {
                var accountitems = new List<MenuInfo>
                {
                    logout,
                    about,
                    synctool
                };
                if (CacheService.Current.IsCustom && !string.IsNullOrEmpty(CacheService.Current.CustomSubMenus))
                {
                    if (CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "account").Any())
                    {

                        var customsubmenus = CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "account").First().Split(':')[1].Split(',').ToList();
                        // Same filtering as for uilang. Example: account:about,logout gives about
                        // then logout and leaves out the update check entry.
                        accountitems = customsubmenus.Where(T => accountitems.Any(Y => Y.Tag.ToString() == T)).Select(T => new MenuInfo { Header = accountitems.First(Y => Y.Tag.ToString() == T).Header, Tag = accountitems.First(Y => Y.Tag.ToString() == T).Tag }).ToList();
                        accountitems = accountitems.Where(t => customsubmenus.Contains(t.Tag.ToString())).ToList();
                    }
                }
                main.FirstOrDefault(T => T.Tag.ToString() == "account").Items = accountitems;
            }
            if (main.Any(T => T.Tag.ToString() == "sys"))
            {
                // The default system submenu has settings first, then change password; both carry
                // an ImgUrl.
                var sysitems = new List<MenuInfo>
                {
                    sysset,
                    changepw,
                };
                if (CacheService.Current.IsCustom && !string.IsNullOrEmpty(CacheService.Current.CustomSubMenus))
                {
                    if (CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "sys").Any())
                    {
                        var customsubmenus = CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "sys").First().Split(':')[1].Split(',').ToList();
                        // Only Header and Tag are copied, so customized system items lose the
                        // ImgUrl set on sysset and changepw.
                        sysitems = customsubmenus.Where(T => sysitems.Any(Y => Y.Tag.ToString() == T)).Select(T => new MenuInfo { Header = sysitems.First(Y => Y.Tag.ToString() == T).Header, Tag = sysitems.First(Y => Y.Tag.ToString() == T).Tag }).ToList();
                        sysitems = sysitems.Where(t => customsubmenus.Contains(t.Tag.ToString())).ToList();
                    }
                }
                main.FirstOrDefault(T => T.Tag.ToString() == "sys").Items = sysitems;
                // The final system items, default or customized, are mapped to view models and
                // appended to CacheService.Current.Menus. AddRange does not clear the list, so
                // each call adds them again.
                CacheService.Current.Menus.AddRange(main.FirstOrDefault(T => T.Tag.ToString() == "sys").Items.Select(T => MenuInfoMapper.MapEntityToVModel(T)).ToList());
            }
            if (main.Any(T => T.Tag.ToString() == "doublelang"))
            {
                // The tags here are closedl, beforedl and afterdl, matching floatset, sourceset
                // and targeaset; a custom doublelang group must use these tags.
                var doublelangitems = new List<MenuInfo>
                {
                    floatset,
                    sourceset,
                    targeaset
                };
                if (CacheService.Current.IsCustom && !string.IsNullOrEmpty(CacheService.Current.CustomSubMenus))
                {
                    if (CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "doublelang").Any())
                    {
                        var customsubmenus = CacheService.Current.CustomSubMenus.Split('_').Where(t => t.Split(':')[0] == "doublelang").First().Split(':')[1].Split(',').ToList();
                        doublelangitems = customsubmenus.Where(T => doublelangitems.Any(Y => Y.Tag.ToString() == T)).Select(T => new MenuInfo { Header = doublelangitems.First(Y => Y.Tag.ToString() == T).Header, Tag = doublelangitems.First(Y => Y.Tag.ToString() == T).Tag }).ToList();
                        doublelangitems = doublelangitems.Where(t => customsubmenus.Contains(t.Tag.ToString())).ToList();
                    }
                }
                main.FirstOrDefault(T => T.Tag.ToString() == "doublelang").Items = doublelangitems;
            }
        }

        /// <summary>
        /// With selectedFile, asks explorer.exe to show the containing folder with the file
        /// highlighted, quoting the path so spaces survive. Otherwise fileName is passed straight
        /// to Process.Start, and since that branch has no catch, a failure reaches the caller.
        /// </summary>
        public static void OpenTransletedFile(string fileName, bool selectedFile = false)
        {
            if (selectedFile)
            {
                try
                {
                    //定位文件
                    System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{fileName}\"");
                }
                catch (Win32Exception exps)
                {
                    // Only a Win32Exception from starting explorer leads to this fallback. The
                    // error is logged, and the folder from Path.GetDirectoryName is started
                    // instead, without selecting the file.
                    Log.Error(exps.Message, exps);
                    //找到文件打开
                    Log.Info("OpenTransletedFile 1111->" + Path.GetDirectoryName(fileName));
                    try
                    {
                        System.Diagnostics.Process.Start(Path.GetDirectoryName(fileName));
                        Log.Info("OpenTransletedFile 22222->" + Path.GetDirectoryName(fileName));
                    }
                    catch (Exception ex)
                    {
                        // A failure of the fallback is logged and swallowed, so the caller gets no
                        // exception on the selectedFile path once explorer has thrown a
                        // Win32Exception.
                        Log.Error(ex.Message + "!!!!!", ex);
                    }
                }
            }
            else
            {
                Process.Start(fileName);
            }
        }

        /// <summary>
        /// Builds eight filter entries: All, checked by default and with a null FileType, then one
        /// entry per type with its icon. The list is passed to STSHelper.SetRow on a thread-pool
        /// thread, and the task completes with that same list instance.
        /// </summary>
        public Task<List<FileTypeVModel>> SetFileTypeModels()
        {
            var models = new List<FileTypeVModel>
            {
                new FileTypeVModel{Name=LanguageManager.Lang.StringCode_All,IsChecked=true,FileType=null,},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/word.png",Name="Word",FileType=nameof(FileType.WORD)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/pdf.png",Name="Pdf",FileType=nameof(FileType.PDF)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/excel.png",Name="Excel",FileType=nameof(FileType.EXCEL)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/ppt.png",Name="PPT",FileType=nameof(FileType.PPT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/txt.png",Name="Txt",FileType=nameof(FileType.TXT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/odt.png",Name="ODT",FileType=nameof(FileType.ODT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/image.png",Name="Image",FileType=nameof(FileType.IMAGE)},

            };
            // The first and last entries are tagged Left and Right; here the last one is Image.
            // The list is never empty, so FirstOrDefault and LastOrDefault do not return null.
            models.FirstOrDefault().Tag = "Left";
            models.LastOrDefault().Tag = "Right";
            return Task.Run(() =>
            {
                STSHelper.SetRow("FileTypeVModels", "FileTypeVModels", models);

                return models;
            });
        }

        /// <summary>
        /// Returns the same entries as SetFileTypeModels plus a ninth Html entry, synchronously and
        /// without passing them to STSHelper.
        /// </summary>
        public List<FileTypeVModel> GetFileTypeModels()
        {
            var models = new List<FileTypeVModel>
            {
                new FileTypeVModel{Name=LanguageManager.Lang.StringCode_All,IsChecked=true,FileType=null,},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/word.png",Name="Word",FileType=nameof(FileType.WORD)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/pdf.png",Name="Pdf",FileType=nameof(FileType.PDF)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/excel.png",Name="Excel",FileType=nameof(FileType.EXCEL)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/ppt.png",Name="PPT",FileType=nameof(FileType.PPT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/txt.png",Name="Txt",FileType=nameof(FileType.TXT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/odt.png",Name="ODT",FileType=nameof(FileType.ODT)},
                new FileTypeVModel{ImgPath="/Client.Common;component/Images/Common/image.png",Name="Image",FileType=nameof(FileType.IMAGE)},

            };
            // Html is added after the initializer, so Html, not Image, receives the Right tag
            // below.
            models.Add(new FileTypeVModel { ImgPath = "/Client.Common;component/Images/Common/fileC2.png", Name = "Html", FileType = nameof(FileType.HTML) });
            models.FirstOrDefault().Tag = "Left";
            models.LastOrDefault().Tag = "Right";
            return models;
        }

        /// <summary>
        /// Tray menu for a logged-in user. When connected, the order is show, a System entry
        /// holding settings and change password, then exit. With isdiconnected true, only exit
        /// remains. No ActionCommand is set on these items here.
        /// </summary>
        public List<MenuInfoVModel> GetLginedNotifyMenus(bool isdiconnected = false)
        {
            var notifymenus = new List<MenuInfoVModel>();
            #region
            var exit = new MenuInfoVModel()
            {
                Tag = "exit1",
                Header = LanguageManager.Lang.StringMenu_Exit,
                ImgUrl = "/Client.Common;component/Images/Menu/exit.png"
            };
            var show = new MenuInfoVModel()
            {
                Tag = "show1",
                Header = LanguageManager.Lang.StringMenu_ShowFloatMenu,
                ImgUrl = "/Client.Common;component/Images/Menu/icon_xs.png"
            };

            // The variable is named account, but its tag is sys1; it is the parent of the settings
            // and password entries.
            var account = new MenuInfoVModel()
            {
                Tag = "sys1",
                Header = LanguageManager.Lang.StringMenu_System,
                ImgUrl = "/Client.Common;component/Images/Menu/icon_sys.png"
            };
            var changepw = new MenuInfoVModel()
            {
                Tag = "changepw1",
                Header = LanguageManager.Lang.StringMenu_ModifyPassword,
                ImgUrl = "/Client.Common;component/Images/Menu/changepw.png"
            };
            var sys = new MenuInfoVModel()
            {
                Tag = "set1",
                Header = LanguageManager.Lang.StringMenu_Settings,
                ImgUrl = "/Client.Common;component/Images/Menu/set.png"
            };
            #endregion
            if (!isdiconnected)
            {
                account.Items = new ObservableCollection<MenuInfoVModel>
            {
                sys,
                changepw
            };
                notifymenus.Add(show);
                notifymenus.Add(account);
            }

            notifymenus.Add(exit);
            return notifymenus;
        }

        /// <summary>
        /// Tray menu before login. Unlike the logged-in menu, its commands are attached here. When
        /// disconnected, only exit is returned; otherwise show comes before exit.
        /// </summary>
        public List<MenuInfoVModel> GetUnLoginNotifyMenus(bool disconnected = false)
        {
            var notifymenus = new List<MenuInfoVModel>();
           
          
            #region
            var exit = new MenuInfoVModel()
            {
                Tag = "exit0",
                Header = LanguageManager.Lang.StringMenu_Exit,
                ImgUrl = "/Client.Common;component/Images/Menu/exit.png"
            };
            var show = new MenuInfoVModel()
            {
                Tag = "show0",
                Header = LanguageManager.Lang.StringMenu_ShowLogin,
                ImgUrl = "/Client.Common;component/Images/Menu/icon_xs.png"
            };
            #endregion
            // Exit closes nothing directly; it sends a DisposeNotify message through MessageBase
            // with an empty payload.
            exit.ActionCommand = new RelayCommand(obj =>
            {
                MessageBase.Notify("DisposeNotify", "");
            });
            show.ActionCommand = new RelayCommand(obj =>
            {
                // Only a minimized main window is changed, and it comes back maximized. A window
                // in Normal or Maximized state is left as it is.
                if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Maximized;
                }

            });
            if (!disconnected)
            {
                notifymenus.Add(show);
            }
            notifymenus.Add(exit);
            return notifymenus;
        }
    }
}

/*
 * Builds the menu models for the client UI and reads and writes small records in a local store
 * through STSHelper. The language flag menu comes from the cached flags, or from GetUserFlags when
 * no flags are cached. Context menus come from one of two places: GetMainMenuCom, which filters by
 * domain type and custom menu settings and caches the result, or string specs. Each spec is
 * resolved by reflection against fields of a MenusBuild created on the UI dispatcher, and
 * MenusModels2Strings rebuilds comma-joined specs from item tags. UpdateOpenPath fills the recent
 * translated and exported file submenus from the current user's local event records.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Client.Service.WcfService
{
    public partial class LocalClientService
    {

        #region 菜单操作

        /// <summary>
        /// Returns a one-element list whose top item shows the source language, or the target
        /// language when istraget is true, with a child for every flag. The flag list must contain
        /// a flag marked for the chosen role, since its fields are read directly.
        /// </summary>
        public List<MenuInfo> GetFlagMenuInfo(bool istraget = false)
        {
            var rets = new List<MenuInfo>();

            // Cached view-model flags are mapped to entities; when the cache holds no flags, the
            // call below blocks on GetUserFlags until the flags arrive.
            var FlagConfig = StaticService.CacheService.Current.Flags?.Select(t => FlagInfoMapper.MapVmodelToEntity(t)).ToList();
            if(StaticService.CacheService.Current.Flags == null)
            {
                FlagConfig = GetUserFlags().Result;
            }
            var SourceLang = FlagConfig.FirstOrDefault(T => T.IsSourceLang == true);
            if (istraget == true) SourceLang = FlagConfig.FirstOrDefault(T => T.IsTargetLang == true);
            var menuitemtop = new MenuInfo()
            {
                Header = SourceLang.LangCode,
                ImgUrl = SourceLang.ImageUrl,
                Name = SourceLang.Name,
                IsChecked = false,
                IsTop = true
            };
            rets.Add(menuitemtop);

            // The children are assigned after the top item is added, and each is checked when its
            // LangCode equals the top Header; e.g. flags zh and en with en as source give top
            // Header "en" and only the en child checked.
            menuitemtop.Items = FlagConfig.Select(T => new MenuInfo()
            {
                Header = T.LangCode,
                ImgUrl = T.ImageUrl,
                Name = T.Name,
                IsTop = false,
                IsChecked = T.LangCode == menuitemtop.Header
            }).ToList();

            return rets;
        }

        /// <summary>
        /// Looks up the UserConfigs row whose key equals the current user name in lower case, so
        /// keys are expected to be stored lower-cased.
        /// </summary>
        public Task<UserConfig> GetUserConfig()
        {
            return Task.Run(() =>
            {
                return STSHelper.FindRecord<string, UserConfig>("UserConfigs", (string y, UserConfig k) => { return y == StaticService.CacheService.Current.User.UserName.ToLower(); });
            });
        }

        /// <summary>
        /// Writes under the shared key "CommonUser", the same key GetCommonUserConfig reads.
        /// </summary>
        public Task<bool> SetCommonUserConfig(UserConfig config)
        {
            return Task.Run(() =>
            {
                return STSHelper.SetRow("UserConfigs", "CommonUser", config);
            });
        }

        /// <summary>
        /// Stores version info keyed by the lower-cased user name; lower-casing on both write and
        /// read makes "Alice" and "alice" share one row.
        /// </summary>
        public Task<bool> SetDomainUserInfo(string userName, VersionModel info)
        {
            return Task.Run(() =>
            {
                return STSHelper.SetRow("VersionInfo", userName.ToLower(), info);
            });
        }
        public Task<VersionModel> GetDomainUserInfo(string userName)
        {
            return Task.Run(() =>
            {
                var current = STSHelper.FindRecord<string, VersionModel>("VersionInfo", (string y, VersionModel k) => { return y == userName.ToLower(); });
                return current;
            });
        }

        public Task<UserConfig> GetCommonUserConfig()
        {
            return Task.Run(() =>
            {
                return STSHelper.FindRecord<string, UserConfig>("UserConfigs", (string y, UserConfig k) => { return y == "CommonUser"; });
            });
        }

        /// <summary>
        /// Reads the stored counter and writes it back plus one, or writes 0 when clear is true;
        /// e.g. a stored 4 becomes 5, or 0 with clear.
        /// </summary>
        public Task<bool> SetTELBEZOCount(bool clear = false)
        {
            return Task.Run(async () =>
            {
                var prev = await GetTELBEZOCount();
                var current = prev + 1;
                if (clear)
                {
                    current = 0;
                }
                return STSHelper.SetRow("TELBEZOCount", "TELBEZOCount", current);
            });
        }

        /// <summary>
        /// Reads the single counter row stored under the fixed key "TELBEZOCount".
        /// </summary>
        public Task<int> GetTELBEZOCount()
        {
            return Task.Run(() =>
            {
                return STSHelper.FindRecord<string, int>("TELBEZOCount", (string y, int k) => { return y == "TELBEZOCount"; });
            });
        }

        /// <summary>
        /// Runs on a pool thread but builds the menus inside Dispatcher.Invoke, which blocks until
        /// the callback finishes. The outer return therefore sees the list the callback assigned to
        /// rets, and the callback's own return value is unused.
        /// </summary>
        public Task<List<MenuInfo>> GetContextMenuItems()
        {
            return Task.Run(() =>
            {
                var rets = new List<MenuInfo>();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    rets = GetMainMenuCom();
                    SetSetMenuCom(rets);
                    return rets;
                });

                return rets;
            });
        }

        /// <summary>
        /// Chooses a menu spec list. A custom list from the cache wins. The offline version and the
        /// ja, ko and th domains get a list without langsetting and chat. The foreign version adds
        /// thTH to the uilang submenu, and every other case gets the default list.
        /// </summary>
        public async Task<List<MenuInfo>> GetContextMenuItemsLocal()
        {
            string[] menus;

            if (StaticService.CacheService.Current.IsCustom)
            {
                menus = StaticService.CacheService.Current.CustomAllMenus;
            }
            else if (StaticService.CacheService.Current.IsOffVersion || StaticService.CacheService.Current.DomainType == DomainType.ja.ToString() || StaticService.CacheService.Current.DomainType == DomainType.ko.ToString() || StaticService.CacheService.Current.DomainType == DomainType.th.ToString())
            {
                // Each entry is either one MenusBuild field name or a parent name followed by
                // comma-separated child names.
                menus = new string[]
                            {
                                "texttranslate", "opentranslatedir", "mymemory", "historyfile",
                                "opentransPath", "openexportPath", "translatemode,exactmode,normalmode,ocrmode", "doublelang,closedl,beforeparagraph,afterparagraph,beforepage,afterpage", "uilang,zhCN,koKR,enUS", "sys,set,changepw,checkupdate", "hide", "exit", "account,logout,about"
                           };
            }
            else if (StaticService.CacheService.Current.IsForeignVersion)
            {
                menus = new string[]
                {
                                    "texttranslate", "opentranslatedir","langsetting", "mymemory", "historyfile",
                                    "opentransPath", "openexportPath", "translatemode,exactmode,normalmode,ocrmode", "chat", "doublelang,closedl,beforeparagraph,afterparagraph,beforepage,afterpage", "uilang,zhCN,koKR,enUS,thTH", "sys,set,changepw,checkupdate", "hide", "exit", "account,logout,about"
                };
            }
            else
            {
                menus = new string[]
                {
                                    "texttranslate", "opentranslatedir","langsetting", "mymemory", "historyfile",
                                    "opentransPath", "openexportPath", "translatemode,exactmode,normalmode,ocrmode", "chat", "doublelang,closedl,beforeparagraph,afterparagraph,beforepage,afterpage", "uilang,zhCN,koKR,enUS", "sys,set,changepw,checkupdate", "hide", "exit", "account,logout,about"
                };
            }

            // Resolution runs on a pool thread; GetMenusFromStrings itself marshals the MenusBuild
            // construction onto the UI thread.
            return await Task.Run(() =>
            {
                return GetMenusFromStrings(menus);
            });
        }

        /// <summary>
        /// Turns spec strings into MenuInfo objects by reading fields of MenusBuild by name through
        /// reflection; names with no matching field are skipped.
        /// </summary>
        public static List<MenuInfo> GetMenusFromStrings(string[] menus)
        {
            MenusBuild MenusBuild = null;
            // Invoke blocks, so MenusBuild is assigned before the reflection below reads it.
            Application.Current.Dispatcher.Invoke(() =>
            {
                MenusBuild = new MenusBuild();
            });
            var mbtype = MenusBuild.GetType();
            var rets = menus.Select(str =>
               {
                   // Null or empty entries yield null and are dropped by the filter at the end.
                   if (string.IsNullOrEmpty(str)) return null;
                   var strs = str.Split(',');
                   if (strs.Length == 1)
                   {
                       if (mbtype.GetField(str) != null)
                       {
                           var mis = (MenuInfo)mbtype.GetField(str).GetValue(MenusBuild);
                           return mis;
                       }
                   }
                   else
                   {
                       // A multi-part entry resolves only when its first name matches a field;
                       // e.g. "uilang,zhCN,koKR,enUS" gives the uilang item with three children.
                       if (mbtype.GetField(strs.First()) != null)
                       {
                           var menu = (MenuInfo)mbtype.GetField(strs.First()).GetValue(MenusBuild);
                           // The parent's Items are replaced by a new list, so any children it
                           // already held are discarded before the named ones are added.
                           menu.Items = new List<MenuInfo>();
                           strs.Skip(1).ToList().ForEach(str0 =>
                           {
                               if (mbtype.GetField(str0) != null)
                               {
                                   menu.Items.Add((MenuInfo)mbtype.GetField(str0).GetValue(MenusBuild));
                               }
                           });

                           return menu;
                       }
                   }
                   // Unmatched names fall through to null; nulls are removed, then Distinct drops
                   // repeated entries before the list is returned.
                   return null;
               }).Where(T => T != null).Distinct().ToList();
            return rets;
        }

        /// <summary>
        /// Builds the spec shape from each item's Tag; e.g. tag "doublelang" with children
        /// "closedl" and "beforepage" gives "doublelang,closedl,beforepage", while an item without
        /// children gives just its tag.
        /// </summary>
        public string[] MenusModels2Strings(List<MenuInfo> ret)
        {
            var strs = ret.Select(x =>
            {
                if (x.Items != null && x.Items.Count != 0)
                {
                    return x.Tag.ToString() + "," + string.Join(",", x.Items.Select(y => y.Tag.ToString()));
                }
                else
                    return x.Tag.ToString();
            }).ToArray();
            return strs;
        }

        /// <summary>
        /// Fetches the domain list from the service proxy, caches a clone of it, and returns the
        /// response itself.
        /// </summary>
        public async Task<List<Domain>> GetAllDomains()
        {
            var domainResponse = await ClientManager.Proxy.GetDomainsAsync();
            StaticService.CacheService.Current.AllDomains = domainResponse.Clone();
            return domainResponse;
        }


        /// <summary>
        /// Builds the fixed top-level menu set with headers from the current UI language, trims it
        /// for the domain type, then applies the custom menu filter.
        /// </summary>
        private List<MenuInfo> GetMainMenuCom()
        {
            var acountMenu = new MenuInfo() { Tag = "account", Header = LanguageManager.Lang.StringMenu_Account };
            var uiLangMenu = new MenuInfo() { Tag = "uilang", Header = LanguageManager.Lang.StringMenu_Language };
            var setLangMenu = new MenuInfo() { Tag = "langsetting", Header = LanguageManager.Lang.StringMenu_SetLang, ImgUrl = "/Client.Common;component/Images/Menu/langsetting.png" };
            var MyMemMenu = new MenuInfo() { Tag = "mymemory", Header = LanguageManager.Lang.StringMenu_MyMemory, ImgUrl = "/Client.Common;component/Images/Menu/mymemory.png" };
            var HisFileMenu = new MenuInfo() { Tag = "historyfile", Header = LanguageManager.Lang.StringMenu_HistoryFile, ImgUrl = "/Client.Common;component/Images/Menu/historyfile.png" };
            var SysMenu = new MenuInfo() { Tag = "sys", Header = LanguageManager.Lang.StringMenu_System, ImgUrl = "/Client.Common;component/Images/Menu/icon_sys.png" };
            var hideFloatMenu = new MenuInfo() { Tag = "hide", Header = LanguageManager.Lang.StringMenu_HideFloatMenu, ImgUrl = "/Client.Common;component/Images/Menu/icon_yc.png" };
            var exitMenu = new MenuInfo() { Tag = "exit", Header = LanguageManager.Lang.StringMenu_Exit, ImgUrl = "/Client.Common;component/Images/Menu/exit.png" };
            var doubleLangMenu = new MenuInfo() { Tag = "doublelang", Header = LanguageManager.Lang.StringMenu_DoubleLang, ImgUrl = "/Client.Common;component/Images/Menu/doublelang.png" };
            var TranlateMode = new MenuInfo() { Tag = "translatemode", Header = LanguageManager.Lang.StringMenu_TranslateMode };

            var chatMenu = new MenuInfo() { Tag = "chat", Header = LanguageManager.Lang.StringMenu_Chat };
            var opentransMenu = new MenuInfo() { Tag = "opentransPath", Header = LanguageManager.Lang.StringMenu_LocalTranslatedRecords };
            var openexportMenu = new MenuInfo() { Tag = "openexportPath", Header = LanguageManager.Lang.StringMenu_LocalExportRecords };
            var ret = new List<MenuInfo>() { setLangMenu, TranlateMode, MyMemMenu, HisFileMenu, opentransMenu, openexportMenu, chatMenu, doubleLangMenu, uiLangMenu, SysMenu, hideFloatMenu, exitMenu, acountMenu };
            // The cached domain type string is converted to DomainType before HandleSepicalMenus
            // adjusts the list.
            ret = HandleSepicalMenus(UserConfigurationExtession.ToEnum<DomainType>(StaticService.CacheService.Current.DomainType), ret);

            // CustomMenus is an underscore-separated list of tags to keep; e.g. "sys_exit" removes
            // every item except sys and exit.
            if (StaticService.CacheService.Current.CustomMenus != null)
            {
                var cutsoms = StaticService.CacheService.Current.CustomMenus.Split('_');
                var removeMenu = ret.Select(t => t.Tag.ToString()).Except(cutsoms).ToList();
                removeMenu.ToList().ForEach(menu =>
                {
                    if (ret.Any(T => T.Tag.ToString() == menu))
                    {
                        ret.Remove(ret.First(T => T.Tag.ToString() == menu));
                    }
                });

            }
            // The final list is also stored in the cache as view models for later use, such as by
            // UpdateOpenPath.
            StaticService.CacheService.Current.Menus = ret.Select(t => MenuInfoMapper.MapEntityToVModel(t)).ToList();
            return ret;
        }

        /// <summary>
        /// Refreshes the translated submenu first, then the exported one.
        /// </summary>
        public void UpdateOpenPath(List<MenuInfoVModel> Menus)
        {
            UpdateOpenPaths1(Menus, false);
            UpdateOpenPaths1(Menus, true);
        }
        /// <summary>
        /// Rebuilds one recent-files submenu from Table_OpenTranslatedFiles. Only events of the
        /// matching type, owned by the current user and with a non-empty Target in their JSON Info,
        /// are used.
        /// </summary>
        public void UpdateOpenPaths1(List<MenuInfoVModel> Menus, bool isexport = false)
        {
            var tag = isexport ? "openexportPath" : "opentransPath";
            var filter = isexport ? Export : Translate;
            var openPath = Menus.FirstOrDefault(T => T.Tag.ToString() == tag);
            if (openPath != null)
            {
                var count = isexport ? MenuLocalExportFileCount : MenuLocalTransFileCount;
                // The user name is compared in lower case on both sides, so stored names match
                // regardless of case.
                var allcount = this.DataCount<long, LocalEventModel>(Table_OpenTranslatedFiles, (y, k) => k.EventType == filter && !string.IsNullOrEmpty(JsonHelper.DeserializeAnonymousType(k.Info, new { Target = "" }).Target) && k.UserName.ToLower() == StaticService.CacheService.Current.User.UserName.ToLower());
                // The submenu is disabled when the user has no matching records at all.
                openPath.Disabled = allcount == 0;
                openPath.Items.Clear();
                // Takes the newest records by Time, up to the configured count for this submenu.
                var datas = this.FindDatasDesc<long, LocalEventModel, string>(Table_OpenTranslatedFiles, (y, k) => k.EventType == filter && !string.IsNullOrEmpty(JsonHelper.DeserializeAnonymousType(k.Info, new { Target = "" }).Target) && k.UserName.ToLower() == StaticService.CacheService.Current.User.UserName.ToLower(), T => T.Time).Take(count).ToList();
                var Expdatas = this.FindDatas<long, LocalEventModel>(Table_OpenTranslatedFiles, (y, k) => { var d = JsonHelper.DeserializeAnonymousType(k.Info, new { Target = "" }).Target; return true; }).ToList();
                openPath.Items = new System.Collections.ObjectModel.ObservableCollection<MenuInfoVModel>(datas.Select(t =>
                {
                    var target = JsonHelper.DeserializeAnonymousType(t.Info, new { Target = "" }).Target;

                    // The Tag joins the file path and record index with "|", e.g. a path plus
                    // index 12 gives "path|12".
                    return new MenuInfoVModel() { HasChildren = true, Header = System.IO.Path.GetFileName(target), Tag = target + "|" + t.Index, ActionCommand = new RelayCommand((obj) =>
                    {
                        // Clicking opens the file when it still exists on disk.
                        if (System.IO.File.Exists(target))
                        {
                            OpenTransletedFile(target, false);
                        }
                        else
                        {
                            // A missing file has its record deleted and its item removed, the
                            // disabled state is recomputed, and the More entry is re-ensured
                            // before the user is told the file no longer exists.
                            this.DeleteData<long, LocalEventModel>(Table_OpenTranslatedFiles, t.Index);
                            openPath.Items.Remove(obj as MenuInfoVModel);
                            openPath.Disabled = openPath.Items.Count == 0;
                            HandleOpenPathMoreMemu(openPath, filter);
                            MessageBase.Info(LanguageManager.Lang.StringLabel_FileHasNotExists);
                        }
                    }) };
                }));

                // Appends the More entry after the rebuilt items.
                HandleOpenPathMoreMemu(openPath, filter);
            }
        }
        /// <summary>
        /// Adds one "More" entry unless one is already present, so repeated calls never duplicate
        /// it.
        /// </summary>
        void HandleOpenPathMoreMemu(MenuInfoVModel openPath, string filter)
        {
            if (openPath.Items.Any(T => T.Tag.ToString() == "More")) return;
            if (openPath.Items.Count >= 0)
            {
                openPath.Items.Add(new MenuInfoVModel() { HasChildren = false, Header = LanguageManager.Lang.StringLabel_MoreDots, Tag = "More", ActionCommand = new RelayCommand((obj) =>
                    {
                        // Clicking More sends the "ShowLocalEvents" notification with the event
                        // type filter, so the full list matches this submenu.
                        MessageBase.Notify("ShowLocalEvents", filter);
                    }) });
            }
        }

        /// <summary>
        /// Wraps the given action in a RelayCommand under a fixed tag and localized header, as do
        /// the two factory methods below.
        /// </summary>
        public MenuInfo GetCancelTranslateMenu(Action<object> actionCommand)
        {
            MenuInfo translateMenu = new MenuInfo() { Tag = "canceltranslate", Header = LanguageManager.Lang.StringMenu_CancelTranslate, ActionCommand = new RelayCommand(actionCommand) };
            return translateMenu;
        }
        public MenuInfo GetOpenTranslateFileMenu(Action<object> actionCommand)
        {
            MenuInfo translateMenu = new MenuInfo() { Tag = "opentranslatefile", Header = LanguageManager.Lang.StringLabel_OpenFile, ActionCommand = new RelayCommand(actionCommand) };
            return translateMenu;
        }
        public MenuInfo GetOpenTranslateDirMenu(Action<object> actionCommand)
        {
            MenuInfo translateMenu = new MenuInfo() { Tag = "opentranslatedir", Header = LanguageManager.Lang.StringMenu_OpenTransFileDir, ActionCommand = new RelayCommand(actionCommand) };
            return translateMenu;
        }
        #endregion
    }
}

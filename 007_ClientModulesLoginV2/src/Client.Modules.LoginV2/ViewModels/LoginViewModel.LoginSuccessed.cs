/*
 * Runs the work that follows a successful login in the login view model, plus two image and file
 * byte helpers. UpdateUserConfigraution marks the logged-in user as the most recent login in the
 * local store. An existing entry is refreshed; otherwise HandleNullConfigraution builds a default
 * configuration from themes, default flags and domains. LoginSuccessed prepares the local folders
 * and stored path settings, saves login data, loads flags and applies the user configuration.
 * SetNotifyMenus and InitContextMenu rebuild the tray and context menus from LocalClientService
 * and attach commands by matching each item's Tag string. CallFirstMemory and CallNewMemory force
 * a first memory library dialog when the server returns no libraries.
 */
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : ViewModelBase
    {
        #region 图片处理

        /// <summary> 
        /// byte[] 转换成Bitmap图像 
        /// </summary> 
        /// <param name="array">byte[] 转换成Bitmap图像值</param> 
        public static BitmapImage ByteArrayToBitmapImage(byte[] array)
        {
            // The stream is disposed when the using block ends, but CacheOption OnLoad makes
            // EndInit read all of it first, so the image stays usable afterwards; Freeze makes it
            // read-only so other threads can use it.
            using (var stream = new System.IO.MemoryStream(array))
            {
                var result = new BitmapImage();

                result.BeginInit();
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = stream;
                result.EndInit();
                result.Freeze();
                return result;
            }
        }
        /// <summary>
        /// 把图片转换成二进制
        /// </summary>
        public byte[] GetPictureData(string imagepath)
        {
            // FileMode.Open throws if the file does not exist; the buffer is sized from the file
            // length so the whole file comes back as one array.
            FileStream fs = new FileStream(imagepath, FileMode.Open);
            byte[] byData = new byte[fs.Length];
            fs.Read(byData, 0, byData.Length);
            fs.Close();
            return byData;
        }

        #endregion

        #region Private Function

        /// <summary>
        /// 处理UILang
        /// </summary>
        private string HandleUILang(UserInfoVModel user)
        {
            // The stored configuration is matched by lowercasing both names, so "Alice" finds an
            // entry saved as "alice"; with no match the cached SepicalLang is used instead.
            var config = LocalClientService.GetUserConfiguration((y, k) => k.UserName.ToLower() == user.UserName.ToLower());
            string code = config == null ? CacheService.Current.SepicalLang : config.UILang;
            // Only these four codes pass through; anything else, including null or "fr-FR",
            // becomes "en-US".
            if (code != "zh-CN" && code != "ko-KR" && code != "en-US" && code != "th-TH")
            {
                code = "en-US";
            }
            return code;
        }
        private async Task GetDomains()
        {
            await LocalClientService.GetAllDomains();
        }

        /// <summary>
        /// Every stored configuration first gets RecentLogin cleared and is written back, so at
        /// most this user ends up flagged as the recent login; a known user is updated in place, an
        /// unknown one goes to HandleNullConfigraution.
        /// </summary>
        private async Task UpdateUserConfigraution()
        {
            //获取数据库用户 
            List<UserConfigurationVModel> allConfigs = LocalClientService.GetAllUserConfigurations();
            //将数据库中所有的用户的RecentLogin置为false
            allConfigs.ForEach(U => { U.RecentLogin = false; LocalClientService.SetUserConfiguration(U.UserName.ToLower(), UserConfigurationMapper.MapVmodelToEntity(U)); });

            // This fresh object is used only by the else branch; the matching branch replaces it
            // with the mapped stored entry.
            UserConfiguration currentConfig = new UserConfiguration();
            //找到本次登录的用户
            if (allConfigs.Any(user => user.UserName.ToLower() == UserInfo.UserName.ToLower()))
            {
                //将本次登录的用户的信息跟新至数据库
                currentConfig = allConfigs.First(T => T.UserName.ToLower() == UserInfo.UserName.ToLower()).MapVmodelToEntity();
                currentConfig.IsRemenbered = UserInfo.IsRememberPw;
                currentConfig.RecentLogin = true;
                currentConfig.DesPassword = UserInfo.Password;
                currentConfig.DomainType = CacheService.Current.DomainType;
                currentConfig.UILang = CacheService.Current.SepicalLang;
                Log.Info("currentConfig.UILang 1->" + currentConfig.UILang);
                LocalClientService.SetUserConfiguration(UserInfo.UserName.ToLower(), currentConfig);

                // The stored transparency setting and image opacity are applied right away; the
                // opacity goes through Dispatcher.Invoke so the resource change runs on the UI
                // thread, and it expects the first merged dictionary to hold the "paletteManager"
                // entry.
                LocalClientService.EnableIsImage(currentConfig.EnableTransImage);
                Application.Current.Dispatcher.Invoke(new Action(delegate { (Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as Client.Controls.Themes.PaletteManager).ImageOpacity = currentConfig.ImageOpacity; }));
            }
            else
            {
                await HandleNullConfigraution(currentConfig);
            }
        }

        /// <summary>
        /// 处理登录次数为0
        /// 1、添加新的信息到数据库中
        /// </summary>
        private async Task HandleNullConfigraution(UserConfiguration currentConfig)
        {
            // First-login path: the name is stored lowercased and the password and remember flag
            // come from the login form.
            currentConfig.UserName = UserInfo.UserName.ToLower();
            currentConfig.DesPassword = UserInfo.Password;
            //先全部置为不是上次登录的用户
            List<UserConfigurationVModel> allConfigs = LocalClientService.GetAllUserConfigurations();
            // RecentLogin is cleared on every stored entry again, so this method also behaves
            // correctly when called without UpdateUserConfigraution.
            if (allConfigs.Count != 0)
            {
                allConfigs.ForEach(cg => { cg.RecentLogin = false; LocalClientService.SetUserConfiguration(cg.UserName.ToLower(), UserConfigurationMapper.MapVmodelToEntity(cg)); });
            }

            currentConfig.IsRemenbered = UserInfo.IsRememberPw;
            currentConfig.RecentLogin = true;//此次登录的用户标记为登录
            // The first theme becomes the default ThemeName, so GetThemes must return at least one
            // theme or First throws.
            var themes = LocalClientService.GetThemes();
            currentConfig.ThemeName = themes.First().StyleName;//主题
            currentConfig.Themes = themes.Select(th => th.StyleName).ToList();
            currentConfig.ColorName = CacheService.Current.DomainType.ToString();
            currentConfig.Colors = new Dictionary<string, List<string>>();
            // Colors maps each style name to its color names; Dictionary.Add throws on a repeated
            // StyleName, so style names must be unique.
            themes.ForEach(theme =>
            {
                currentConfig.Colors.Add(theme.StyleName, themes.First(t => t.StyleName == theme.StyleName).ColorNames.Select(p => p.Name).ToList());
            });
            currentConfig.ImageOpacity = 1;

            // Result blocks this async method until the default flags are loaded.
            var defaultFlags = LocalClientService.GetDefaultFlags().Result;

            // Source and target languages are the first and second default flags, e.g. flags [A,
            // B, C] give source A and target B; fewer than two flags makes First throw.
            currentConfig.Flags = defaultFlags.Select(t => t.LangCode).ToList();
            currentConfig.SoureLangCode = defaultFlags.First().LangCode;
            currentConfig.TargetLangCode = defaultFlags.Skip(1).First().LangCode;
            currentConfig.DomainType = CacheService.Current.DomainType;


            // Awaited so the domain list is loaded before CacheService.Current.AllDomains is read
            // below.
            await GetDomains();

            // The memory domain is the first child of the first domain, or the domain itself when
            // it has no children; e.g. domain 3 with children [7, 9] gives "7", and domain 3 with
            // a null or empty list gives "3".
            var current = CacheService.Current.AllDomains.First();
            if (current.Domains == null)
            {
                currentConfig.MemoryDomainTypeID = current.Id.ToString();
            }
            else
            {
                currentConfig.MemoryDomainTypeID = current.Domains.Count != 0 ? current.Domains[0].Id.ToString() : current.Id.ToString();
            }

            //保存并初始化用户配置信息
            LocalClientService.SaveExtend(currentConfig);
            UserConfig.ExportPath = currentConfig.TranslateFilePath;
            currentConfig.UILang = CacheService.Current.SepicalLang;
            Log.Info("currentConfig.UILang 2->" + currentConfig.UILang);
            LocalClientService.SetUserConfiguration(UserInfo.UserName, currentConfig);
        }

        private async Task LoginSuccessed(UserInfoVModel user)
        {
            // Both paths resolve to the same folder, DomainPathUnique + "Files" under
            // LocalApplicationData; they serve as defaults for the two stored settings below.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
              CacheService.Current.DomainPathUnique + "Files");
            string exportpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                  CacheService.Current.DomainPathUnique + "Files");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (!Directory.Exists(exportpath))
            {
                Directory.CreateDirectory(exportpath);
            }
            //将值写入dicstrs
            string savedTranslatePath = LocalClientService.GetDicStrsTableData("TranslatePath");
            string savedExportPath = LocalClientService.GetDicStrsTableData("ExportPath");
            // A missing or empty stored path is filled with the default; an existing one is kept
            // and its folder is recreated if it was deleted.
            if (string.IsNullOrEmpty(savedTranslatePath)) //!key || null
            {
                LocalClientService.SetDicStrsTableData("TranslatePath", path);
            }
            else
            {
                if (!Directory.Exists(savedTranslatePath))
                {
                    Directory.CreateDirectory(savedTranslatePath);
                }
            }
            if (string.IsNullOrEmpty(savedExportPath))
            {
                LocalClientService.SetDicStrsTableData("ExportPath", exportpath);
            }
            else
            {
                if (!Directory.Exists(savedExportPath))
                {
                    Directory.CreateDirectory(savedExportPath);
                }
            }
            // The two display flags default to "True" only when nothing is stored for this user,
            // so a saved "False" survives later logins.
            if (string.IsNullOrEmpty(LocalClientService.GetAdditional(user.UserName, "IsShowExportPath")))
            {
                LocalClientService.SetAdditional("IsShowExportPath", "True");
            }
            if (string.IsNullOrEmpty(LocalClientService.GetAdditional(user.UserName, "IsShowTranslatePath")))
            {
                LocalClientService.SetAdditional("IsShowTranslatePath", "True");
            }
            // The auto-login choice is written on every login, unlike the display flags above.
            LocalClientService.SetAdditional("IsAutoLogin", IsAutoLogin.ToString());
            // Login data is saved before the menus and flags are built from the local store.
            await SetLoginData(user.UserName);

            InitNotifyName();
            // All flags are loaded before UpdateFlags reads the user's own flags.
            await LocalClientService.GetAllFlags();
            await UpdateFlags();
            Log.Info("GetUserConfiguration 1");
            var userConfig = LocalClientService.GetUserConfiguration((y, k) => k.UserName.ToLower() == user.UserName.ToLower());
            Log.Info("GetUserConfiguration 2");
            // User data is applied only when a stored configuration exists for this name.
            if (userConfig != null) SetUserData(userConfig);
            SetNotifyMenus();
            // ReConnected is cleared unless the view process is still in Wait.
            if (CacheService.Current.ViewProcess != CurrentViewProcess.Wait) ReConnected = false;
            return;
        }
        /// <summary>
        /// Blocks on Result and Wait, and stores a UI language only when the server has no domain
        /// user info yet; it uses the current culture's two-letter code, e.g. "en" for an en-US
        /// culture.
        /// </summary>
        private void AddLangInfo(UserInfoVModel user)
        {
            var info = LocalClientService.GetDomainUserInfo(user.UserName);
            if (info.Result == null)
            {
                var uiLang = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                VersionModel userlang = new VersionModel { UILanguage = uiLang };
                LocalClientService.SetDomainUserInfo(user.UserName, userlang).Wait();
            }
        }

        private void GetCurrentThemColor()
        {
            LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType);
        }

        /// <summary>
        /// Each menu item gets its command from its Tag string; the "1" and "0" tag variants of
        /// exit and show get the same action, and isdisconnected is passed on to choose which menu
        /// set is loaded.
        /// </summary>
        private void SetNotifyMenus(bool isdisconnected = false)
        {
            //MenuInfo
            InitNotifyName();
            NotifyMenus = new ObservableCollection<MenuInfoVModel>(LocalClientService.GetLginedNotifyMenus(isdisconnected));
            NotifyMenus.ToList().ForEach(menu =>
            {
                // Tag.ToString() is called on every item, so each tray item needs a non-null Tag.
                if (menu.Tag.ToString() == "exit1" || menu.Tag.ToString() == "exit0")
                {
                    menu.ActionCommand = new RelayCommand(OBJ =>
                    {
                        CanExitAction();
                    });
                }
                else if (menu.Tag.ToString() == "show1" || menu.Tag.ToString() == "show0")
                {
                    menu.ActionCommand = new RelayCommand(OBJ =>
                    {
                        // While the first memory library dialog is required, the command shows a
                        // message instead of acting.
                        if (IsFirstMemoryShow)
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_SelectMemoryLib);
                            return;
                        }
                        // In float window mode a minimized main window is restored as maximized;
                        // in other modes a "ShowOrHideFloatWindow" notification is sent instead.
                        if (CacheService.Current.ViewProcess == CurrentViewProcess.FloatWindow)
                        {
                            if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                            {
                                Application.Current.MainWindow.WindowState = WindowState.Maximized;
                            }
                        }
                        else
                        {
                            Log.Info("menu.ActionCommand->ShowOrHideFloatWindow");
                            MessageBase.NotifyObject("ShowOrHideFloatWindow", true);
                        }
                    });
                }
                else if (menu.Tag.ToString() == "sys1")
                {
                    // The settings and change-password children of "sys1" are found by tag; a
                    // missing child simply gets no command.
                    var set = menu.Items.FirstOrDefault(T => T.Tag.ToString() == "set1");
                    if (set != null)
                    {
                        set.ActionCommand = new RelayCommand((obj => {
                            if (IsFirstMemoryShow)
                            {
                                MessageBase.Info(LanguageManager.Lang.StringMsg_SelectMemoryLib);
                                return;
                            }
                            ShowSettingCommand.Execute(null);
                        }));
                    }
                    var changepw = menu.Items.FirstOrDefault(T => T.Tag.ToString() == "changepw1");
                    if (changepw != null)
                    {
                        changepw.ActionCommand = new RelayCommand((obj => {
                            if (IsFirstMemoryShow)
                            {
                                MessageBase.Info(LanguageManager.Lang.StringMsg_SelectMemoryLib);
                                return;
                            }
                            ShowModifyPassCommand.Execute(null);
                        }));
                    }

                }
            });
        }

        public async Task InitContextMenu(bool isdiconnected = false)
        {

            List<MenuInfo> menuinfos = await LocalClientService.GetContextMenuItemsLocal();
            // The old collection is cleared before a new one replaces it, so views still bound to
            // the old instance see it emptied.
            if (Menus != null)
            {
                Menus.Clear();
            }
            if (!isdiconnected)
            {
                Menus = new ObservableCollection<MenuInfoVModel>(menuinfos.Select(T => MenuInfoMapper.MapEntityToVModel(T)));
                MainMenus = new ObservableCollection<MenuInfoVModel>(Menus.Where(T => T.Tag.ToString() != "mymemory" && T.Tag.ToString() != "historyfile").ToList());
            }
            else
            {
                // When disconnected, only the "exit" and "openPath" entries are kept.
                var menus = menuinfos.Where(m => m.Tag.ToString() == "exit" || m.Tag.ToString() == "openPath").ToList();
                Menus = new ObservableCollection<MenuInfoVModel>(menus.Select(T => MenuInfoMapper.MapEntityToVModel(T)));
                MainMenus = new ObservableCollection<MenuInfoVModel>(Menus.Where(T => T.Tag.ToString() != "mymemory" && T.Tag.ToString() != "historyfile").ToList());
            }
            //打开菜单处理部分
            if (CacheService.Current.ViewProcess == CurrentViewProcess.Wait)
            {
                if (CacheService.Current.SepicalLang != "zh-CN")
                {
                    // The chat entry is removed from Menus only; MainMenus was built earlier as a
                    // separate collection and still contains it.
                    var MenuChatInfo = Menus.FirstOrDefault(x => x.Tag.ToString() == "chat");
                    if (MenuChatInfo != null)
                    {
                        Menus.Remove(MenuChatInfo);
                    }
                }
                // 获取菜单命令
                await CommandBuild.SetMenuCommand();

                CommandBuild.ShowTextTranslateView();

                LocalClientService.UpdateOpenPath(Menus.ToList());
                // The configuration is matched by lowercasing the key, and DoubleLang is copied
                // into the cache; a missing configuration would throw here.
                var config = LocalClientService.GetUserConfiguration((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower());
                CacheService.Current.DoubleLangEnum = config.DoubleLang;
            }
        }
        /// <summary>
        /// The getter builds a new CommandBuild each time from the current Menus and this view
        /// model, and the setter ignores any value given.
        /// </summary>
        private CommandBuild CommandBuild { get { return new CommandBuild(Menus, this); } set { } }
        /// <summary>
        /// Loads the user's flags, maps them through FlagInfo4Lang into view models, then lets
        /// HandleLRFlag apply them.
        /// </summary>
        public async Task UpdateFlags()
        {

            var flags = await LocalClientService.GetUserFlags();
            FlagLists =new ObservableCollection<FlagInfoVModel>(LocalClientService.FlagInfo4Lang(flags).Select(T => FlagInfoMapper.MapEntityToVModel(T)));

            HandleLRFlag();
        }

        public async Task CallFirstMemory()
        {
            Log.Info("Login successed!");
            Log.Info("GetMemoryLibsAsync -> 参数 ：无,IsTestFirstMemory->" + CacheService.Current.IsTestFirstMemory.ToString());
            // On a request error the handler calls LoginFailed and clears islogining.
            var mems = await AsyncExtessions.ExecuteRequestHandleAsync(this, ClientManager.Proxy.GetMemoryLibsAsync(), "GetMemoryLibsAsync", ex => { LoginFailed(); islogining = false; }, false);
            // No memory libraries, or the IsTestFirstMemory test switch, forces the first-library
            // path: on the UI thread the menu is reduced to a single "add memory library" entry
            // and the dialog is opened.
            if (mems.Count == 0 || CacheService.Current.IsTestFirstMemory)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>

                {
                    Menus = new ObservableCollection<MenuInfoVModel> { new MenuInfoVModel { Header = LanguageManager.Lang.StringMsg_AddMemoryLib } };
                    Log.Info("GetMemoryLibsAsync -> 结果 ：OK1,CallNewMemory");
                    System.Console.WriteLine("GetMemoryLibsAsync-> CallNewMemory!");
                    // IsAddFirstMemory is set before CallNewMemory so it takes the "FirstMemory"
                    // branch.
                    IsAddFirstMemory = IsFirstMemoryShow = true;
                    CallNewMemory();
                }));

            }
            else
            {
                System.Console.WriteLine("GetMemoryLibsAsync-> ok!");
                Log.Info("GetMemoryLibsAsync -> 结果 ：OK2, NO CallNewMemory");
                islogining = true;
            }
        }
        /// <summary>
        /// Raises one of two dialogs: the "AddMemory" one ignores the result, while in the
        /// "FirstMemory" one an unconfirmed result ends the process with exit code -1.
        /// </summary>
        private void CallNewMemory()
        {
            if (!IsAddFirstMemory)
            {
                CallFirstMemoryRequest.Raise(new CallBackNotification()
                {
                    Title = LanguageManager.Lang.StringWindow_AddMemoryLib,
                    MessageTag = "AddMemory"
                }, r =>
                {
                });
            }
            else
            {
                CallFirstMemoryRequest.Raise(new CallBackNotification()
                {
                    Title = LanguageManager.Lang.StringWindow_FirstMemoryLib,
                    MessageTag = "FirstMemory"
                }, r =>
                {
                    if (!r.Confirmed)
                    {
                        Environment.Exit(-1);
                    }
                });
            }
        }
        /// <summary>
        /// While a translation runs, the user must confirm: confirming sends "DisposeNotify" and
        /// keeps ret true, cancelling sets it false; with no translation running the notification
        /// is sent at once.
        /// </summary>
        public bool CanExitAction()
        {
            bool ret = true;
            if (IsTranslating)
            {
                MessageBase.Confirm(LanguageManager.Lang.StringMsg_ConfirmExitTELBEZOWhenTranslating, () =>

                {
                    MessageBase.Notify("DisposeNotify", "");
                    ret = true;
                }, () =>
                {
                    ret = false;
                });
            }
            else
            {
                MessageBase.Notify("DisposeNotify", "");
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// The two requests run one after the other, so SetCommonUserConfig starts only after
        /// UpdateUserConfig has finished.
        /// </summary>
        public async Task UpdateUserConfig(UserConfig UserConfig)
        {
            await AsyncExtessions.ExecuteRequestAsync(this, LocalClientService.UpdateUserConfig(UserConfig), "UpdateUserConfig", null, true);
            await AsyncExtessions.ExecuteRequestAsync(this, LocalClientService.SetCommonUserConfig(UserConfig), "SetCommonUserConfig", null, true);
        }
        /// <summary>
        /// All items are unchecked first so exactly one ends up checked: Left checks "closedl",
        /// Right checks "beforedl", and any other value checks "afterdl".
        /// </summary>
        private void HandleDoubleLangMenus(MenuInfoVModel doublelang)
        {

            doublelang.Items.ToList().ForEach(T => T.IsChecked = false);
            var close = doublelang.Items.FirstOrDefault(t => t.Tag.ToString() == "closedl");
            var before = doublelang.Items.FirstOrDefault(t => t.Tag.ToString() == "beforedl");
            var after = doublelang.Items.FirstOrDefault(t => t.Tag.ToString() == "afterdl");
            // Unlike InitContextMenu, the key is compared without lowercasing, so it matches only
            // keys stored in lowercase.
            var config = LocalClientService.GetUserConfiguration((Y, K) => Y == CacheService.Current.User.UserName.ToLower());
            if (config.DoubleLang == DoubleLangEnum.Left)
            {
                close.IsChecked = true;
            }
            else if (config.DoubleLang == DoubleLangEnum.Right)
            {
                before.IsChecked = true;
            }
            else
            {
                after.IsChecked = true;
            }
        }

        #endregion
    }
}

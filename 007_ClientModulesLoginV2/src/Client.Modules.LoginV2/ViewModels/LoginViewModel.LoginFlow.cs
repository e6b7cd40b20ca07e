/*
 * Runs the login screen of a WPF client. It restores a remembered user's settings (culture, theme
 * palette, animation timing, background image) or applies defaults, switches the screen's UI
 * models between the input form and the bubble/logo views, and performs the login itself.
 * LoginAction checks the input and calls ClientManager.LoginAsync. A "Pro" domain type first goes
 * through HandleProVersions; any other domain type goes straight to EndLogin, which chains the
 * post-login steps in a fixed order. Shared state lives in CacheService.Current and in the
 * PaletteManager held in the first merged resource dictionary, and resource or palette changes are
 * marshalled through the application dispatcher.
 */
namespace Client.Modules.LoginV2.ViewModels
{
    using Client.Basic;
    using Client.Common.Base;
    using Client.Common.ViewModel;
    using Client.Controls.Base;
    using Client.Controls.Themes;
    using Client.EntityModels.Login;
    using Client.MapModels;
    using Client.Service.StaticService;
    using Client.Service.WcfService;
    using Core.ClientService.DataContract;
    using Core.ClientService.Model;
    using Lib.Log;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using User = Client.MapModels.UserInfoVModel;
    using Client.EntityModels.Enums;
    using Client.Modules.LoginV2.Views;
    using Prism.Commands;
    using Core.ClientService.Client;
    using Client.Controls.Controls;
    using Newtonsoft.Json;
    using System.Threading;
    using CacheService = Client.Service.StaticService.CacheService;
    using System.Windows.Shell;
    using static Client.MapModels.ExtendMapper;
    using Prism.Interactivity.InteractionRequest;

    public partial class LoginViewModel : ViewModelBase
    {

        #region set user data

        /// <summary>
        /// Applies the saved configuration of the last logged-in user. The name is lower-cased
        /// before SetUILang and InitThemeStyles look up its configuration, and it is stored
        /// lower-cased in LastUserName and UserInfo. Every path that completes returns true.
        /// </summary>
        private bool SetUserData(UserConfigurationVModel lastLoginUser)
        {
            CacheService.Current.ColorName = lastLoginUser.ColorName;
            InitAni(lastLoginUser.EffectType == EffectType.NormalColorChange);
            SetUILang(lastLoginUser.UserName.ToLower());
            InitThemeStyles(lastLoginUser.UserName.ToLower());
            bool b = true;
            LastUserName = UserInfo.UserName = lastLoginUser.UserName.ToLower();
            UserInfo.IsRememberPw = lastLoginUser.IsRemenbered;
            UserInfo.Password = lastLoginUser.DesPassword;
            UserConfig.Location = lastLoginUser.StartLocation;
            UserConfig.ExportPath = lastLoginUser.TranslateFilePath;
            LocalClientService.EnableIsImage(lastLoginUser.EnableTransImage);
            CacheService.Current.ImagePath = lastLoginUser.BigImagePath;
            CacheService.Current.ImageOpacity = lastLoginUser.ImageOpacity;
            // The palette manager is fetched by the key "paletteManager" from the first merged
            // dictionary, and its opacity is set on the dispatcher so the change happens on the UI
            // thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                (Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager).ImageOpacity = lastLoginUser.ImageOpacity;
            });
            return b;
        }

        /// <summary>
        /// Looks up a named entry in the extension JSON through GetExtendInfo and unboxes the
        /// JValue's Value to T; TranslateMode is parsed from the value's string form instead. A
        /// missing entry or any exception sets isNull to true and returns default(T). For example,
        /// a JSON integer (boxed as long) requested as int fails the unboxing cast and lands in the
        /// catch.
        /// </summary>
        private T CheckExtend<T>(string json, string name, out bool isNull)
        {
            try
            {
                var data = LocalClientService.GetExtendInfo(json, name);
                if (data != null)
                {
                    isNull = false;
                    if (typeof(T) == typeof(TranslateMode))
                    {
                        return (T)(Enum.Parse(typeof(TranslateMode), (data as JValue).Value.ToString()));
                    }
                    return (T)((data as JValue).Value);
                }

            }
            catch (Exception ex)
            {
                Log.Error("CheckExtend Error->", ex);
                isNull = true;
                return default(T);
            }
            isNull = true;
            return default(T);

        }

        #endregion

        #region 没有记住密码  
        /// <summary>
        /// Defaults for when no remembered user is restored: animation on, culture from the current
        /// thread, the default theme, translated images disabled, adorner hidden and background
        /// opacity reset to 1.
        /// </summary>
        private void NoRemenberedUser()
        {
            InitAni(true);
            SetUILang();
            InitThemeStyles(null);
            LocalClientService.EnableIsImage(false);
            InitExtend();
            Application.Current.Dispatcher.Invoke(() =>
            {
                (Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager).ImageOpacity = 1;
            });
        }
        #endregion



        private void InitExtend()
        {
            CacheService.Current.ShowAdorner = false;

        }

        #region Test
        /// <summary>
        /// Raises TestRequest with a tip title and no content; the callback ignores the result.
        /// </summary>
        public void Test()
        {
            TestRequest.Raise(new CallBackNotification() { Title = LanguageManager.Lang.StringMsg_Tip, Content = null }, r =>
            {
            });
        }

        #endregion

        #region LoadLogoModels
        /// <summary>
        /// Assigns by index, so LogoUIModels must already hold at least five slots, or the
        /// assignments throw instead of adding.
        /// </summary>
        private void LoadLogoModels()
        {
            LogoUIModels[0] = new UILogoModel1();
            LogoUIModels[1] = new UILogoModel2();
            LogoUIModels[2] = new UILogoModel3();
            LogoUIModels[3] = new UILogoModel4();
            LogoUIModels[4] = new UILogoModel5();
        }
        #endregion

        /// <summary>
        /// Asks for exit confirmation; confirming broadcasts "DisposeNotify", and cancelling does
        /// nothing.
        /// </summary>
        public void LoginXAction()
        {
            MessageBase.Confirm(LanguageManager.Lang.StringMsg_ExitTELBEZO, () =>
            {
                MessageBase.Notify("DisposeNotify", "");
            }, () => { }, true);
        }
        /// <summary>
        /// The type checks run in order and the first match wins: fire becomes bubbles, bubbles
        /// becomes fire, and a plain logo becomes bubbles; any other start model is left as it is.
        /// The input panel toggles separately, and ToPreLogin is true exactly when the panel is
        /// hidden.
        /// </summary>
        public void ToBubbles()
        {
            if (StartLogoModel is UIFireLogoModel)
            {
                StartLogoModel = new UIBubblesModel();
            }
            else if (StartLogoModel is UIBubblesModel)
            {
                StartLogoModel = new UIFireLogoModel();
            }
            else if (StartLogoModel is UILogoModel)
            {
                StartLogoModel = new UIBubblesModel();
            }

            if (LoginInputModel is LoginInputUIModel)
            {
                LoginInputModel = new UINoneModel();
                ToPreLogin = true;
            }
            else
            {
                LoginInputModel = new LoginInputUIModel();
                ToPreLogin = false;
            }
        }
        /// <summary>
        /// Replaces the collection with five slots that all share one empty model instance.
        /// </summary>
        public void HideStartLogo()
        {
            var model = new UINoneModel();
            LogoUIModels = new ObservableCollection<UIModel>
            {
                model, model, model, model, model
            };
        }
        /// <summary>
        /// Marks the failure and then toggles the views. When the input form was showing, ToBubbles
        /// hides it and sets ToPreLogin to true.
        /// </summary>
        public void LoginFailed()
        {
            IsLoginFailed = true;
            ToBubbles();
        }
        /// <summary>
        /// Tears down the login-screen models, shows the logged-in menu and enables the right-end
        /// command.
        /// </summary>
        public void ChangeLoginSuccessedUIModel()
        {
            IsLogin = false;
            LoginInputModel =new UINoneModel();
            canRightEndCommand = true;
            RightGridModel = new UINoneModel();
            StartLogoModel = new UINoneModel();
            MenuModel = new UILogedMenuModel();
        }
        public void ShowMenuAction()
        {

        }
        public void CallMenuShow()
        {
        }

        /// <summary>
        /// The culture is resolved in this order: the explicit argument, else the thread culture; a
        /// given userName then overrides both with that user's saved UILang. The check against the
        /// cached SepicalLang happens before normalization, and any culture containing "en-" then
        /// becomes "en-US" (for example, "en-GB" becomes "en-US"). Resources are reloaded on the
        /// dispatcher before the result is cached.
        /// </summary>
        private void SetUILang(string userName = null, string culTure = null)
        {
            var cul = culTure == null ? Thread.CurrentThread.CurrentCulture.Name : culTure;
            Log.Info("SetUILang 0->" + cul);
            if (userName != null)
            {
                var configModel = LocalClientService.GetUserConfiguration((Y, K) => { return Y == userName; });
                cul = configModel.UILang;
                Log.Info("SetUILang 1->" + cul);
            }
            if (CacheService.Current.SepicalLang == cul)
            {
                Log.Info("SetUILang 2->" + cul);
                return;
            }
            if (cul.ToLower().Contains("en-"))
            {
                cul = "en-US";
                Log.Info("SetUILang 3->" + cul);
            }
            Application.Current.Dispatcher.Invoke(() =>
            {
                LanguageManager.LoadAssemblyResource();
                LanguageManager.Lang.SetCulture(cul);
                LanguageManager.SetUICulture(cul);
            });
            CulName = cul;

            CacheService.Current.SepicalLang = cul;
            Log.Info("SetUILang 4->" + CacheService.Current.SepicalLang);
        }


        /// <summary>
        /// Blocks on the lookup's Result. It returns true when no name is given or no domain user
        /// info exists; otherwise it returns the stored EnabledAni.
        /// </summary>
        private bool GetEnabledAni(string userName = null)
        {
            if (userName == null)
            {
                return true;
            }

            var result = LocalClientService.GetDomainUserInfo(userName).Result;
            if (result == null)
            {
                return true;
            }
            return result.EnabledAni;
        }

        private void SetDomainUserInfo()
        {
        }

        /// <summary>
        /// With no user, a custom build whose domain type is "Normal" applies the custom color file
        /// after a one-second pause; otherwise the "Normal" theme is used with a palette named
        /// after the domain type. With a user, the checked style from the saved theme colors drives
        /// the theme, and ChangeTheme runs only when that style differs from the cached ThemeName.
        /// </summary>
        private void InitThemeStyles(string userName)
        {
            if (userName == null)
            {
                if (CacheService.Current.IsCustom && "Normal" == CacheService.Current.DomainType.ToString())
                {
                    Thread.Sleep(1000);
                    Log.Info("InitThemeStyles->HandleCustomColor");
                    HandleCustomColor();
                    return;
                }
                Log.Info("InitThemeStyles->ChangePalletteByXaml");
                LocalClientService.ChangeTheme("Normal");
                LocalClientService.ChangePalletteByXaml("Normal", CacheService.Current.DomainType.ToString(), false);
                return;
            }
            var list = LocalClientService.GetCurrentThemeColors(userName, CacheService.Current.DomainType).Select(t => ExtendStyleToColorMapper.MapVmodelToEntity(t)).ToList();
            string StyleName = list.FirstOrDefault(T => T.IsChecked).StyleName;
            if (CacheService.Current.ThemeName != StyleName)
            {
                LocalClientService.ChangeTheme(StyleName);

            }
            string colorName = "";
            // A checked color under the checked style wins. In a custom build, a color named like
            // the domain type routes to the custom color file instead of the XAML palette.
            if (list.FirstOrDefault(T => T.IsChecked).ColorNames.Any(y => y.IsChecked))
            {
                colorName = list.FirstOrDefault(T => T.IsChecked).ColorNames.FirstOrDefault(T => T.IsChecked).Name;
                if (CacheService.Current.IsCustom && colorName == CacheService.Current.DomainType.ToString())
                {
                    HandleCustomColor();
                    return;
                }
                LocalClientService.ChangePalletteByXaml(StyleName, colorName, false);
                return;
            }
            // With no checked color, the fallback is the user's saved ColorName, which is also
            // written to the cache. It is matched against the user's custom color names, and the
            // first name is used when there is no match. An empty custom list leaves the palette
            // unchanged.
            var configs = LocalClientService.GetAllUserConfigurations(null);
            colorName = CacheService.Current.ColorName = configs.First(t => t.UserName == userName).ColorName;
            var lists = LocalClientService.GetCustomColorNames(userName, new List<PaletteModelVModel>()).Result;
            if (lists.Count != 0)
            {
                if (lists.Any(t => t.Name == colorName))
                {
                    colorName = lists.First(t => t.Name == colorName).Name;
                }
                else
                {
                    colorName = lists.First().Name;
                }
                ChangeUserCustomXaml(userName.ToLower(), StyleName, colorName);
            }
        }

        /// <summary>
        /// Uses the first custom file whose name contains "custom.dll", compared
        /// case-insensitively. The brushes are read off the dispatcher and then written on it into
        /// Pallette properties found by reflection, so each brush Name must match a property name
        /// exactly and each Value must be a color string such as "#FF336699".
        /// </summary>
        private void HandleCustomColor()
        {
            var file = CacheService.Current.CustomFiles.FirstOrDefault(T => T.ToLower().Contains("custom.dll"));
            if (file != null)
            {
                var PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                var brushes = LocalClientService.LoadTelbezoColorFile(file);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    brushes.ForEach(model =>
                    {

                        typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == model.Name).SetValue(
                        PaletteManager.Pallette,
                        (Color)ColorConverter.ConvertFromString(model.Value));

                    });
                });
            }
        }

        /// <summary>
        /// Runs entirely on the dispatcher. It first loads the base XAML palette with the flag set
        /// to true, then overlays the user's stored brushes property by property, and only after
        /// that calls ChangePalletteByLocalDB. When no stored brushes exist, only the base palette
        /// is applied.
        /// </summary>
        private void ChangeUserCustomXaml(string userName, string themeName, string colorName)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {

                LocalClientService.ChangePalletteByXaml(themeName, colorName, true);
                var list = LocalClientService.GetCustomBrushes(userName, themeName, colorName);
                if (list != null)
                {
                    var PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                    list.ForEach(model =>
                    {

                        typeof(Pallette).GetProperties().FirstOrDefault(T => T.Name == model.Name).SetValue(
                        PaletteManager.Pallette,
                        (Color)ColorConverter.ConvertFromString(model.Value));


                    });
                    LocalClientService.ChangePalletteByLocalDB(themeName, colorName);
                }
            });
        }

        /// <summary>
        /// Disabling animation sets the shared time manager's IsZero and passes true to
        /// ChangeTimeSpan. "HandleRepeatAni" is then broadcast so repeating animations pick up the
        /// new timing.
        /// </summary>
        private void InitAni(bool Enabled)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                TimeSpanManager.TimeManger.IsZero = !Enabled;
                LocalClientService.ChangeTimeSpan(!Enabled);
                MessageBase.Notify("HandleRepeatAni");
                IsNormalAniStart = Enabled;
            });
        }



        /// <summary>
        /// Builds a default configuration on a thread-pool thread: desktop export path, left-bottom
        /// location, animation on and single language. Credentials are copied from UserInfo when it
        /// exists. UserConfig is replaced inside the task, so callers must await it before reading
        /// the configuration.
        /// </summary>
        private Task UpdateNullConfig()
        {
            return Task.Run(() =>
            {

                UserConfig = new UserConfigVModel();
                UserConfig.ExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                UserConfig.IsBeforePagrah = true;
                UserConfig.IsDoubleLang = false;
                UserConfig.Location = LocationEnum.LeftBottom;
                UserConfig.EnableAni = true;
                if (UserInfo != null)
                {
                    UserConfig.IsRemembered = UserInfo.IsRememberPw;
                    UserConfig.UserName = UserInfo.UserName.ToLower();
                    UserConfig.Password = UserInfo.Password;
                }
            });
        }
        /// <summary>
        /// The flags are saved first, and HandleLRFlag runs before LeftFlag and RightFlag are read.
        /// The user's configuration, looked up by lower-cased name, then receives the source and
        /// target codes and the ordered flag codes, and is broadcast as "UpdateUserConfigrations".
        /// </summary>
        private async Task SaveFlags()
        {
            await LocalClientService.SaveUserFlags(FlagLists.Select(T => FlagInfoMapper.MapVmodelToEntity(T)).ToList());
            HandleLRFlag();
            var config = LocalClientService.GetUserConfiguration((Y, K) => { return Y == UserInfo.UserName.ToLower(); });
            config.SoureLangCode = LeftFlag.LangCode;
            config.TargetLangCode = RightFlag.LangCode;
            config.Flags = FlagLists.Select(T => T.LangCode).ToList();
            MessageBase.NotifyObject("UpdateUserConfigrations", UserConfigurationMapper.MapVmodelToEntity(config));
        }


        #region Login Action
        /// <summary>
        /// The first guard returns early only when a login is already running and the name is
        /// empty. Otherwise, an empty name or password counts as a failed login and shows the
        /// wrong-credentials message.
        /// </summary>
        private async void LoginAction()
        {
            var user = UserInfo;
            if (islogining && string.IsNullOrEmpty(user.UserName))
            {
                return;
            }

            if (string.IsNullOrEmpty(user.UserName) ||
                                     string.IsNullOrEmpty(user.Password))
            {
                LoginFailed();
                MessageBase.Info(LanguageManager.Lang.StringError_UserNameOrPasswordIsWrongException, null, default(MessageType), null, false);
                return;
            }

            // A deep copy of the user is cached before the login call, so later changes to
            // UserInfo do not reach the cached copy.
            CacheService.Current.User = UserInfo.DeepCopy();

            #region translate mode
            // Only the part before the first "-" of this culture is sent, for example "zh-CN"
            // becomes "zh".
            var comboxStr = HandleUILang(user);
            #endregion
            var userName = user.UserName;
            LoginApp loginApp = Core.ClientService.DataContract.LoginApp.TELBEZO;
            // In a custom build, the login app is the first enum name containing CustomNameShort,
            // compared case-insensitively; with no match, the default stays.
            if (CacheService.Current.IsCustom)
            {
                var loginAppName = typeof(LoginApp).GetEnumNames().FirstOrDefault(X => X.ToLower().Contains(CacheService.Current.CustomNameShort.ToLower()));
                if (!string.IsNullOrEmpty(loginAppName))
                {
                    loginApp = (Core.ClientService.DataContract.LoginApp)Enum.Parse(typeof(LoginApp), loginAppName);
                }
            }
            user.Password = user.Password == null ? "" : user.Password;
            // This anonymous object is only logged, and the password in it is masked with one '*'
            // per character (for example, "abc1" becomes "****"). A "Pro" domain type becomes null
            // here, and that null later selects the version-selection path.
            var request = new { user.UserName, Password = string.Join("", user.Password.Select(T => '*')), LoginApp = loginApp, DomainType = CacheService.Current.DomainType == "Pro" ? null : CacheService.Current.DomainType, UiLang = comboxStr.Split('-').First() };

            LogRequest("LoginAsync", request.ToString());

            // islogining is set before the await and checked after it, so if it is cleared while
            // the call is pending, the flow stops without finishing login.
            islogining = true;
            IsLoginFailed = false;
            ClientLoginResult loginret = null;

            try
            {
                loginret = await ClientManager.LoginAsync(userName, user.Password, request.LoginApp, request.DomainType == null ? (Core.Model.DomainType?)null : request.DomainType.ToEnum<Core.Model.DomainType>(), comboxStr.Split('-').First());
                LogRequest("LoginAsync->Successed！");
            }
            catch
            {
                LoginFailed();
                islogining = false;
                throw;
            }

            if (!islogining) { return; }

            // A "Pro" login must choose a domain version before EndLogin runs. HandleProVersions
            // receives EndLogin wrapped in a plain Action, so its task can complete before
            // EndLogin finishes.
            if (request.DomainType == null)
            {
                Log.Info("HandleProVersions start!");
                await HandleProVersions(async () =>
                {
                    await EndLogin(user, loginret);
                }, request.ToString());
                Log.Info("HandleProVersions end!");
            }
            else
            {
                await EndLogin(user, loginret);

            }
        }

        /// <summary>
        /// These steps are awaited strictly in order. After a reconnect, the UI models are left in
        /// place and only the ReConnected flag is reset.
        /// </summary>
        private async Task EndLogin(User user, ClientLoginResult loginret)
        {
            await CallFirstMemory();

            await LoginEnd(user, loginret);
            await LoginSuccessed(user);
            await InitContextMenu(false);
            if (!ReConnected)
            {
                ChangeLoginSuccessedUIModel();
            }
            else
            {
                ReConnected = false;
            }
            if (loginret.CompanyType == Core.Model.OrgType.NuclearPowerCompany)
            {
                MessageBase.Tips(LanguageManager.Lang.StringMsg_LoginedTips);
            }
        }

        /// <summary>
        /// With no domain types, a message is shown and the process exits with -1 once it is
        /// acknowledged. The locally stored code list, current code and show flag decide the
        /// outcome: if stored "A,B" and the server returns B and A, the counts and members match,
        /// so current code "A" with show flag "false" selects A silently. If the server returns A,
        /// B and C, the dialog opens with the changed flag set.
        /// </summary>
        private async Task HandleProVersions(Action EndAction, string message)
        {
            var DomainTypesList = await ClientManager.GetUserDomainTypesAsync();
            if (!DomainTypesList.Any())
            {
                MessageBase.Info("Login Successed! But No Domain!!!! Will Exit!  : " + message, () =>
                {
                    Environment.Exit(-1);
                }, default(MessageType), null, false);
                return;
            }

            var ProVersionsString = Client.Service.WcfService.LocalClientService.GetDicStrsTableData("ProVersions");
            var CurrentProVersion = Client.Service.WcfService.LocalClientService.GetDicStrsTableData("CurrentProVersion");
            var strings = DomainTypesList.Select(x => x.Code).ToList();
            var IsShow = Client.Service.WcfService.LocalClientService.GetDicStrsTableData("IsShowProVersionSelected");

            if (string.IsNullOrEmpty(ProVersionsString))
            {
                // Nothing stored from a previous selection: the dialog opens unflagged and without
                // a preselected code.
                SelectProVersion(DomainTypesList, strings, EndAction, false, null);
            }
            else
            {
                var lastVersions = ProVersionsString.Split(',');
                if (strings.Count() == lastVersions.Count() && lastVersions.All(x => strings.Contains(x)))
                {
                    if (!string.IsNullOrEmpty(CurrentProVersion) && DomainTypesList.ToList().Any(x => x.Code == CurrentProVersion) && !string.IsNullOrEmpty(IsShow) && IsShow.ToLower() == "false")
                    {
                        await ClientManager.SetUserCurrentDomainTypeAsync(DomainTypesList.ToList().Single(x => x.Code == CurrentProVersion).EnumValue);
                        EndAction();
                    }
                    else
                    {
                        SelectProVersion(DomainTypesList, strings, EndAction, false, CurrentProVersion);
                    }
                }
                else
                {
                    SelectProVersion(DomainTypesList, strings, EndAction, true, CurrentProVersion);
                }
            }
        }

        /// <summary>
        /// The dialog's callback, in order, sets the chosen domain on the server, stores the
        /// server's code list, the chosen code and the negated changed flag, then continues the
        /// login. Since bool.ToString gives "False" and the check lower-cases it, a dialog
        /// returning true suppresses the dialog on the next unchanged login.
        /// </summary>
        private void SelectProVersion(IList<DomainTypeItem> DomainTypesList, List<string> strings, Action action, bool ischanged, string selectedcode)
        {
            var dataContext = new SelectProVersionViewModel() { IsChangedWithServer = ischanged };
            dataContext.Init(DomainTypesList.ToList(), selectedcode);
            ShowSelectProVersions(dataContext, async model =>
            {
                Log.Info("ShowSelectProVersions->end! 1");
                await ClientManager.SetUserCurrentDomainTypeAsync(model.Item1.EnumValue);
                Client.Service.WcfService.LocalClientService.SetDicStrsTableData("ProVersions", string.Join(",", strings));
                Client.Service.WcfService.LocalClientService.SetDicStrsTableData("CurrentProVersion", model.Item1.Code);
                Client.Service.WcfService.LocalClientService.SetDicStrsTableData("IsShowProVersionSelected", (!model.Item2).ToString());
                Log.Info("ShowSelectProVersions->end! 2");
                action();
            });
        }

        /// <summary>
        /// view ; use Prism Window , must be after login, else View is not ready and the interface get not invoked!!
        /// the data contexts model
        /// call back pass the selected model to callee
        /// </summary>
        /// <param name="dataContext"></param>
        /// <param name="SuccessedAction"></param>
        public void ShowSelectProVersions(SelectProVersionViewModel dataContext, Action<(ProVersionModel, bool)> SuccessedAction)
        {
            // The window is created on the dispatcher. The continuation runs however ShowAsync's
            // task ends and reads the current grid model and the changed flag back from the view
            // model.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var window = new SelectProVersionsWindow();
                window.DataContext = dataContext;
                window.ShowAsync().ContinueWith(t =>
                {
                    SuccessedAction((dataContext.CurrentGridModel.Value, dataContext.IsChangedWithServer));
                });
            });
        }


        /// <summary>
        /// Marks the login as successful, refreshes domains and the user configuration, and hides
        /// the first-memory view. After a reconnect, it rebroadcasts the panel-loaded notifications
        /// so those panels reload; the language and chat-address ones are skipped in the off
        /// version.
        /// </summary>
        private async Task LoginEnd(User user, ClientLoginResult loginret)
        {
            CacheService.Current.ViewProcess = CurrentViewProcess.LoginSuccessed;
            await GetDomains();
            await UpdateUserConfigraution();
            ShowFirstMemory = false;
            IsFirstMemoryShow = false;

            if (ReConnected)
            {

                MessageBase.Notify("SettingLoaded");

                MessageBase.Notify("ModifyPasswordLoaded");

                MessageBase.Notify("SetMemoriesAndFilesLoaded");

                MessageBase.NotifyObject("AddMemoryLoaded", false);
                MessageBase.NotifyObject("FirstMemoryLoaded", true);
                if (!CacheService.Current.IsOffVersion)
                {
                    MessageBase.Notify("SetLangLoaded");
                    MessageBase.Notify("SetChatAddressLoaded");
                }
            }

            await HandleLogo(loginret);

        }

        /// <summary>
        /// Converts the logo bytes on a thread-pool thread and puts the same image in all three
        /// icon slots as an Ico type. A null logo leaves the cached icons unchanged.
        /// </summary>
        private Task HandleLogo(ClientLoginResult loginret)
        {
            return Task.Run(() =>
            {
                var Logo = loginret.Logo;
                if (Logo != null)
                {
                    var img = ByteArrayToBitmapImage(Logo);
                    CacheService.Current.IIcon = img;
                    CacheService.Current.IIconM = img;
                    CacheService.Current.IIconA = img;
                    CacheService.Current.IconType = IconType.Ico;
                }
            });
        }

        #endregion
    }
}

/*
 * Sets up the login screen's commands and its starting state. InitCommand builds every command as
 * a lambda over state the class shares: UserInfo, FlagLists, IsAutoLogin, LeftFlag and RightFlag,
 * plus the process-wide settings in StaticService.CacheService.Current. The language-pair commands
 * move the IsSourceLang and IsTargetLang roles between FlagLists entries and then persist them
 * through SaveFlags. The user-name check reloads that user's stored configuration from
 * LocalClientService. The End commands step through the start-up animation stages, guarded by
 * one-shot flags. InitVars, SetLoginBackImagePath and GetFlagLists prepare collections and images,
 * and the RelayCommand properties stay null until InitCommand has run.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.Extessions;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Controls.Themes;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service;
using Client.Service.WcfService;
using Core.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// LoginViewModel
    /// </summary>
    public partial class LoginViewModel : ViewModelBase
    {
        #region command

        /// <summary>
        /// cmd
        /// </summary>
        public RelayCommand ShowMemoryFileCommand { get; set; }

        /// <summary>
        /// ShowSelectLangCommand 显示语言面板
        /// </summary>
        public RelayCommand ShowSelectLangCommand { get; set; }

        /// <summary>
        /// ShowSettingCommand
        /// </summary>
        public RelayCommand ShowSettingCommand { get; set; }

        /// <summary>
        /// LoginCommand
        /// </summary>
        public RelayCommand LoginCommand { get; set; }

        /// <summary>
        /// ShowModifyPassCommand
        /// </summary>
        public RelayCommand ShowModifyPassCommand { get; set; }
        /// <summary>
        /// ShowChatAddressCommand
        /// </summary>
        public RelayCommand ShowChatAddressCommand { get; set; }
        /// <summary>
        /// CheckUserNameCommand
        /// </summary>
        public RelayCommand CheckUserNameCommand { get; set; }

        /// <summary>
        /// EnterLoginCommand
        /// </summary>
        public RelayCommand EnterLoginCommand { get; set; }

        /// <summary>
        /// ShowMemoriesAndFilesCommand
        /// </summary>
        public RelayCommand ShowMemoriesAndFilesCommand { get; set; }

        /// <summary>
        /// ShowThemeColorCommand
        /// </summary>
        public RelayCommand ShowThemeColorCommand { get; set; }

        /// <summary>
        /// ShowDemoGuideCommand
        /// </summary>
        public RelayCommand ShowDemoGuideCommand { get; set; }

        /// <summary>
        /// RemenberCommand
        /// </summary>
        public RelayCommand RemenberCommand { get; set; }

        /// <summary>
        /// RemenberAutoLoginCommand
        /// </summary>
        public RelayCommand RemenberAutoLoginCommand { get; set; }

        /// <summary>
        /// CheckRemenberCommand
        /// </summary>
        public RelayCommand CheckRemenberCommand { get; set; }
        /// <summary>
        /// EndCommand
        /// </summary>
        public ICommand EndCommand
        {
            get { return _endCommand; }
            set
            {
                // These ICommand properties raise change notification when InitCommand assigns
                // them, so a binding made earlier picks up the new command; the auto-properties
                // above do not notify.
                _endCommand = value;
                RaisePropertyChanged("EndCommand");
            }
        }

        /// <summary>
        /// LeftEndCommand
        /// </summary>
        public ICommand LeftEndCommand
        {
            get { return _LeftEndCommand; }
            set
            {
                _LeftEndCommand = value;
                RaisePropertyChanged("LeftEndCommand");
            }
        }

        /// <summary>
        /// RightEndCommand
        /// </summary>
        public ICommand RightEndCommand
        {
            get { return _RightEndCommand; }
            set
            {
                _RightEndCommand = value;
                RaisePropertyChanged("RightEndCommand");
            }
        }

        /// <summary>
        /// DeleteLocalRecordCommand
        /// </summary>
        public ICommand DeleteLocalRecordCommand
        {
            get { return _DeleteLocalRecordCommand; }

            set
            {
                _DeleteLocalRecordCommand = value;
                RaisePropertyChanged("DeleteLocalRecordCommand");
            }
        }
        /// <summary>
        /// DeleteLocalUserCommand
        /// </summary>
        public RelayCommand DeleteLocalUserCommand { get; set; }

        /// <summary>
        /// ChangeOffLangCommand
        /// </summary>
        public RelayCommand ChangeOffLangCommand { get; set; }

        /// <summary>
        /// ChangeTranslateModeCommand
        /// </summary>
        public RelayCommand ChangeTranslateModeCommand { get; set; }

        /// <summary>
        /// OpenSplitFileCommand
        /// </summary>
        public RelayCommand OpenSplitFileCommand { get; set; }
        /// <summary>
        /// ToWebCommand
        /// </summary>
        public RelayCommand ToWebCommand { get; set; }
        /// <summary>
        /// ChangeLeftLangCommand
        /// </summary>
        public RelayCommand ChangeLeftLangCommand { get; set; }

        /// <summary>
        /// ChangeRightLangCommand
        /// </summary>
        public RelayCommand ChangeRightLangCommand { get; set; }
        /// <summary>
        /// ExChangeLangCommand
        /// </summary>
        public RelayCommand ExChangeLangCommand { get; set; }

        /// <summary>
        /// CheckCapsLockCommand
        /// </summary>
        public RelayCommand CheckCapsLockCommand { get; set; }


        /// <summary>
        /// be add the first memory
        /// </summary>
        public bool IsAddFirstMemory
        {
            get { return _IsAddFirstMemory; }
            set
            {
                // The equality check only guards the field write; PropertyChanged is raised on
                // every assignment, even when the value is unchanged.
                if (this._IsAddFirstMemory != value)
                {
                    this._IsAddFirstMemory = value;
                }
                this.RaisePropertyChanged("IsAddFirstMemory");
            }
        }

        /// <summary>
        /// IsToggleMenu
        /// </summary>
        public bool IsToggleMenu
        {
            get { return _isToggleMenu; }
            set
            {
                if (this._isToggleMenu != value)
                {
                    this._isToggleMenu = value;
                }
                this.RaisePropertyChanged("IsToggleMenu");
            }
        }
        /// <summary>
        /// IsCorner
        /// </summary>
        public bool IsCorner
        {
            get => _isCorner;
            set
            {
                // Every assignment, changed or not, broadcasts UpdateIsCorner with the new value
                // through MessageBase before notifying the binding.
                _isCorner = value;
                MessageBase.NotifyObject("UpdateIsCorner", value);
                RaisePropertyChanged("IsCorner");
            }
        }
        #endregion command
        #region private 
        /// <summary>
        /// Init Commond
        /// </summary>
        private void InitCommand()
        {
            ChangeOffLangCommand = new RelayCommand(obj =>
            {
                if (obj is FlagInfoVModel model)
                {
                    // The command looks up the list's own entry by LangCode rather than using the
                    // passed model, so ChangeLeftLangCommand edits the shared FlagLists instance;
                    // trag is null when no entry has that code.
                    var trag = FlagLists.FirstOrDefault(f => f.LangCode == model.LangCode);

                    ChangeLeftLangCommand.Execute(trag);
                }
            });
            DeleteLocalRecordCommand = new RelayCommand(async obj =>
            {
                if (obj is MenuInfoVModel model)
                {
                    // Tag is read as "path|id". For example, "a.docx|42" deletes the file a.docx
                    // and then record 42 from Table_OpenTranslatedFiles; long.Parse throws if the
                    // second part is not a number.
                    var tags = model.Tag.ToString().Split('|');
                    var msgId = long.Parse(tags[1]);
                    await LocalClientService.TryDeleteFile(tags[0]);
                    LocalClientService.DeleteData<long, LocalEventModel>("Table_OpenTranslatedFiles", msgId);
                    // Both notifications go out only after the file and the record are gone, so
                    // listeners rebuild from the updated table.
                    MessageBase.Notify("UpdateOpenPath");
                    MessageBase.Notify("UpdateFromMenuDelete");
                }
            });
            DeleteLocalUserCommand = new RelayCommand(obj =>
            {
                if (obj is LocalEventModel model)
                {
                    LocalClientService.FindData<long, LocalEventModel>("loginuserlist", (i, e) => i == model.Index);
                    // The saved login entry is removed by model.Index, and InitInputUsers then
                    // rebuilds the list of known users without it.
                    LocalClientService.DeleteData<long, LocalEventModel>("loginuserlist", model.Index);
                    InitInputUsers();
                }
            });

            ChangeTranslateModeCommand = new RelayCommand(() =>
            {
                // A Proofreader domain never changes translation mode.
                if (StaticService.CacheService.Current.DomainType == DomainType.Proofreader.ToString())
                {
                    return;
                }
                // The user's configuration is matched by case-insensitive name and handed to
                // SaveTranslateMode along with the new mode.
                var userConfigModel = LocalClientService.GetUserConfiguration((Y, K) => Y.ToLower() == UserInfo.UserName.ToLower());
                var translatemode = Service.StaticService.TranslateMode.Default;
                // Modes cycle Default → MT → TM → Default. For example, a current mode of MT saves
                // TM; a value outside the three leaves translatemode at Default.
                if (StaticService.CacheService.Current.TranslateMode == Service.StaticService.TranslateMode.Default)
                {
                    translatemode = Service.StaticService.TranslateMode.MT;
                }
                else if (StaticService.CacheService.Current.TranslateMode == Service.StaticService.TranslateMode.MT)
                {
                    translatemode = Service.StaticService.TranslateMode.TM;
                }
                else if (StaticService.CacheService.Current.TranslateMode == Service.StaticService.TranslateMode.TM)
                {
                    translatemode = Service.StaticService.TranslateMode.Default;
                }
                if (StaticService.CacheService.Current.TranslateMode == translatemode)
                {
                    return;
                }
                LocalClientService.SaveTranslateMode(userConfigModel, translatemode);
                MessageBase.Notify("UpdateMenuTranslateMode");
            });
            OpenSplitFileCommand = new RelayCommand(() =>
            {
                // The split-result panel is hidden before SplitTranslatedFileName is opened
                // through LocalClientService.
                ShowSplitTranslatedInfo = false;
                Log.Info("OpenSplitFileCommand ->" + SplitTranslatedFileName);
                LocalClientService.OpenTransletedFile(SplitTranslatedFileName, false);
            });
            ToWebCommand = new RelayCommand(() =>
            {
                // The RegisterAddress app setting is opened with the same OpenTransletedFile call
                // used for files.
                var url = ConfigurationManager.AppSettings["RegisterAddress"];
                Log.Info("ToWebCommand->" + url);
                try
                {
                    LocalClientService.OpenTransletedFile(url, false);
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message, ex);
                    MessageBase.Info(LanguageManager.Lang.StringError_NoWebExpoloer);
                }
            });

            CheckCapsLockCommand = new RelayCommand(() =>
            {
                // While an update is running, the Caps Lock indicator is not refreshed.
                if (StaticService.CacheService.Current.IsUpdating)
                {
                    return;
                }
                // OpenCapsLock mirrors the Caps Lock toggle state, not whether the key is held
                // down.
                OpenCapsLock = Keyboard.IsKeyToggled(Key.CapsLock);
            });
            RemenberCommand = new RelayCommand(() =>
            {
                // This IsUpdating guard, like the one in the next two commands, freezes the
                // remember and auto-login choices while an update runs.
                if (StaticService.CacheService.Current.IsUpdating)
                {
                    return;
                }
                UserInfo.IsRememberPw = !UserInfo.IsRememberPw;
                // Auto-login depends on a remembered password, so clearing the remember option
                // also switches auto-login off.
                if (IsAutoLogin && !UserInfo.IsRememberPw)
                {
                    IsAutoLogin = false;
                }
            });
            RemenberAutoLoginCommand = new RelayCommand(() =>
            {
                if (StaticService.CacheService.Current.IsUpdating)
                {
                    return;
                }
                // Turning auto-login on forces the remember option on; turning it off leaves the
                // remember option as it is.
                IsAutoLogin = !IsAutoLogin;
                if (IsAutoLogin && UserInfo != null)
                {
                    if (!UserInfo.IsRememberPw) UserInfo.IsRememberPw = true;
                }

            });
            CheckRemenberCommand = new RelayCommand(obj =>
            {
                if (StaticService.CacheService.Current.IsUpdating)
                {
                    return;
                }
                // This handles the conflict where auto-login is on but the password is not
                // remembered. The parameter names which option changed: "IsAutoLogin" wins by
                // turning remember on, and any other value loses by turning auto-login off.
                if (IsAutoLogin && UserInfo != null)
                {
                    if (!UserInfo.IsRememberPw)
                    {
                        if (obj.ToString() == "IsAutoLogin")
                        {
                            UserInfo.IsRememberPw = true;
                        }
                        else
                        {

                            IsAutoLogin = false;
                        }

                    }
                }
            });
            ShowDemoGuideCommand = new RelayCommand(() =>
            {
                // InitVars fills FileDemoModels with four entries; the first is raised to ZIndex
                // 999 so it draws above the others, then shown.
                FileDemoModels.First().ZIndex = 999;
                FileDemoModels.First().IsShow = true;
            });
            ShowThemeColorCommand = new RelayCommand(() =>
            {
                var title = LanguageManager.Lang.StringMenu_Settings;
                // The theme dialog is titled with the settings menu text; its confirm callback is
                // empty, so closing it needs no further work here.
                CallThemeColorSettingsRequest.Raise(new CallBackNotification
                {
                    Title = title,
                }, r =>
                {
                    r.Confirmed.TrueAction(() =>
                    {
                    });
                });
            });
            CheckUserNameCommand = new RelayCommand(() =>
            {
                // The command is ignored until UserInfo exists.
                if (UserInfo == null) return;
                var userConfigs = LocalClientService.GetAllUserConfigurations(null);
                var name = UserInfo.UserName.ToLower();
                // User names are compared in lower case, so "ABC" and "abc" find the same stored
                // configuration.
                if (userConfigs.Any(t => t.UserName.ToLower() == name))
                {
                    StaticService.CacheService.Current.InputUserName = name;
                    var current = userConfigs.First(t => t.UserName.ToLower() == name);
                    // Per-user settings are reapplied only when the lowered name differs from
                    // LastUserName. Checking the same name again, in any casing, only refreshes
                    // the image-translation switch.
                    if (name != LastUserName)
                    {
                        InitThemeStyles(name.ToLower());
                        InitAni(current.EffectType == EffectType.Normal);

                        SetUILang(name);
                        LocalClientService.EnableIsImage(current.EnableTransImage);
                        StaticService.CacheService.Current.ImagePath = current.BigImagePath;
                        var isError = false;
                        // CheckExtend reads IsShowAdorner from ExtendInfo; when reading fails, the
                        // adorner falls back to hidden.
                        var result = CheckExtend<bool>(current.ExtendInfo, "IsShowAdorner", out isError);
                        if (isError)
                        {
                            StaticService.CacheService.Current.ShowAdorner = false;
                        }
                        else
                        {
                            StaticService.CacheService.Current.ShowAdorner = result;
                        }
                        // The PaletteManager is taken from the first merged resource dictionary
                        // under the key "paletteManager" and updated on the UI thread through the
                        // dispatcher.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            (Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager).ImageOpacity = current.ImageOpacity;
                        });
                        IsAutoLogin = LocalClientService.GetIsAutoLogin(name);
                        UserInfo.IsRememberPw = current.IsRemenbered;
                        // A stored password is restored only when the user chose to remember it;
                        // otherwise the field is cleared.
                        if (UserInfo.IsRememberPw)
                        {
                            UserInfo.Password = current.DesPassword;
                        }
                        else
                        {
                            UserInfo.Password = null;
                        }
                    }
                    else
                    {
                        LocalClientService.EnableIsImage(current.EnableTransImage);
                    }
                }
                else
                {
                    // For an unknown name, the cached input name is cleared, remembered-user state
                    // is reset through NoRemenberedUser, and the password is blanked.
                    StaticService.CacheService.Current.InputUserName = null;
                    NoRemenberedUser();
                    UserInfo.Password = null;
                }
                // LastUserName is updated on every path, so the next check compares against this
                // name.
                LastUserName = UserInfo.UserName.ToLower();
                InitNotifyName();
            });
            EnterLoginCommand = new RelayCommand(() =>
            {
                // Enter logs in at once, whereas LoginCommand first plays ToBubbles and delays.
                LoginAction();
            });
            ShowMemoriesAndFilesCommand = new RelayCommand((obj) =>
            {

                // The command parameter is passed through to the memories-and-files dialog.
                RaiseViewBase.ShowWithPara("ShowMemoriesAndFiles", LanguageManager.Lang.StringWindow_MyMemoriesAndFiles, obj, r =>
                {
                    r.Confirmed.TrueAction(() =>
                    {
                    });
                });
            });
            ShowModifyPassCommand = new RelayCommand(() =>
            {
                RaiseViewBase.Show("ShowModifyPassword", LanguageManager.Lang.StringWindow_ModifyPassword, r =>
                {
                    r.Confirmed.TrueAction(() =>
                    {
                    });
                }); ;
            });

            ShowSettingCommand = new RelayCommand(() =>
            {
                RaiseViewBase.Show("ShowSetting", LanguageManager.Lang.StringWindow_Settings, r =>
                {
                    r.Confirmed.TrueAction(() =>
                    {
                    });
                });
            });
            ShowSelectLangCommand = new RelayCommand(() =>
           {
               RaiseViewBase.Show("ShowSetLang", LanguageManager.Lang.StringWindow_SetLang, r =>
               {
                   r.Confirmed.TrueAction(() =>
                   {
                       // On confirm, FlagLists is replaced by the returned items cast to
                       // FlagInfoVModel, or kept when the dialog returns none; HandleLRFlag then
                       // recomputes the left and right flags from it.
                       FlagLists = r.CallBackItems == null ? FlagLists : new ObservableCollection<FlagInfoVModel>(r.CallBackItems.Cast<FlagInfoVModel>().ToList());
                       HandleLRFlag();
                   });
               });
           });
            ExChangeLangCommand = new RelayCommand(async () =>
            {
                // Swapping is disabled in the offline version.
                if (StaticService.CacheService.Current.IsOffVersion) return;
                // Each side uses the first entry holding that role, and falls back to the list's
                // first entry when no entry holds it.
                var leftLang = FlagLists.Any(T => T.IsSourceLang) ? FlagLists.FirstOrDefault(T => T.IsSourceLang) : FlagLists.First();
                var rightLang = FlagLists.Any(T => T.IsTargetLang) ? FlagLists.FirstOrDefault(T => T.IsTargetLang) : FlagLists.First();
                // The true assignments come before the false ones, so each entry ends with exactly
                // the opposite role it had; SaveFlags then persists the pair.
                leftLang.IsTargetLang = rightLang.IsSourceLang = true;
                leftLang.IsSourceLang = rightLang.IsTargetLang = false;
                await SaveFlags();
            });
            ChangeLeftLangCommand = new RelayCommand(async obj =>
            {
                var model = obj as FlagInfoVModel;
                // In the offline version the chosen flag becomes the only source at once, so
                // oldSourceFlag below finds the model itself, and neither branch that follows
                // changes anything.
                if (StaticService.CacheService.Current.IsOffVersion)
                {
                    FlagLists.ToList().ForEach(X => X.IsSourceLang = false);
                    model.IsTargetLang = false;
                    model.IsSourceLang = true;
                }
                var oldSourceFlag = FlagLists.Any(T => T.IsSourceLang) ? FlagLists.FirstOrDefault(T => T.IsSourceLang) : FlagLists.First();
                // Picking the current target swaps the pair. For example, with source A and target
                // B, choosing B on the left gives source B and target A; otherwise the source role
                // moves from the old entry to the model.
                if (model.IsTargetLang)
                {
                    ExChangeLangCommand.Execute(null);
                }
                else if (!StaticService.CacheService.Current.IsOffVersion)
                {
                    oldSourceFlag.IsSourceLang = false;
                    model.IsSourceLang = true;
                }
                await SaveFlags();
                // After saving, the left dropdown collapses.
                IsExpandLeft = false;
            });
            ChangeRightLangCommand = new RelayCommand(async obj =>
            {
                var model = obj as FlagInfoVModel;
                // Unlike the left side, the old target has no fallback to the first entry; it is
                // the first entry marked IsTargetLang.
                var oldTargetFlag = FlagLists.FirstOrDefault(t => t.IsTargetLang);
                // Choosing the current source on the right swaps the pair through
                // ExChangeLangCommand; otherwise the target role moves to the model.
                if (model.IsSourceLang)
                {
                    ExChangeLangCommand.Execute(null); ;
                }
                else
                {
                    oldTargetFlag.IsTargetLang = false;
                    model.IsTargetLang = true;
                }
                await SaveFlags();
                IsExpandRight = false;
            });
            #region uiEvent
            EndCommand = new RelayCommand(() =>
            {
                // canEndCommand makes this stage run once. It creates fresh top, left and input
                // models for the next stage, marks the logo as finished, and then checks for
                // auto-login.
                if (!canEndCommand) return;

                TopGridModel = new UITopGridModel();
                LeftGridModel = new UILeftGridModel();
                LoginInputModel = new LoginInputUIModel();
                IsStartLogoEnd = true;
                canEndCommand = false;
                CheckAutoLogin();
            });

            LeftEndCommand = new RelayCommand(() =>
            {
                // This runs once, guarded by canLeftEndCommand, and brings in the right-hand grid
                // model.
                if (!canLeftEndCommand) return;
                RightGridModel = new UIRightGridModel();
                canLeftEndCommand = false;
            });

            RightEndCommand = new RelayCommand(() =>
            {
                // This command replaces the top and left grids with UINoneModel and does not clear
                // canRightEndCommand, so it can run again.
                if (!canRightEndCommand) return;

                TopGridModel = new UINoneModel();
                LeftGridModel = new UINoneModel();

            });
            #endregion
            LoginCommand = new RelayCommand(() =>
            {
                // The bubble animation starts first, and LoginAction runs after a 0.5 delay
                // through PrismAsyncHelper.
                ToBubbles();
                PrismAsyncHelper.DelayAction(() =>
                {
                    LoginAction();
                }, 0.5);
            });
        }
        /// <summary>
        /// sets the left and right flags from the flag list
        /// </summary>
        private async void HandleLRFlag()
        {
            // The left flag is the first source entry, or the list's first entry if none is
            // marked; it is then marked as source so it always holds that role.
            LeftFlag = FlagLists.Any(T => T.IsSourceLang) ? FlagLists.FirstOrDefault(T => T.IsSourceLang) : FlagLists.First();
            LeftFlag.IsSourceLang = true;
            if (StaticService.CacheService.Current.IsOffVersion)
            {
                // The offline version awaits GetAllFlags and then builds a fixed target flag for
                // the code "zs". The image paths follow the pattern zs_small.png, zs_selected.png
                // and zs_normal.png, and the display name is read by reflection from the LangUnit
                // property StringFlags_ZS on LanguageManager.Lang.
                await LocalClientService.GetAllFlags();
                var flag = "zs";
                RightFlag = new FlagInfoVModel
                {
                    ImageUrlSmall = $"/Client.Common;component/Images/Flags/{flag}_small.png",
                    ImageUrlChecked = $"/Client.Common;component/Images/Flags/{flag}_selected.png",
                    ImageUrl = $"/Client.Common;component/Images/Flags/{flag}_normal.png",
                    LangCode = flag,
                    IsTargetLang = true,
                    Name = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == $"StringFlags_{flag.ToUpper()}").GetValue(LanguageManager.Lang).ToString()
                };
            }
            else
            {
                // Online, the right flag is the first entry marked IsTargetLang, or null if none
                // is marked.
                RightFlag = FlagLists.FirstOrDefault(T => T.IsTargetLang);
            }


            // A Pro domain stops here. Customize and VIP domains set both flags' Index to -1 and
            // pass them through HandleSepicalFlag.
            if (StaticService.CacheService.Current.DomainType == DomainType.Pro.ToString()) return;
            if (StaticService.CacheService.Current.DomainType.ToEnum<DomainType>() == DomainType.Customize || StaticService.CacheService.Current.DomainType.ToEnum<DomainType>() == DomainType.VIP)
            {
                RightFlag.Index = LeftFlag.Index = -1;
                HandleSepicalFlag(RightFlag);
                HandleSepicalFlag(LeftFlag);
            }
        }

        private void HandleSepicalFlag(FlagInfoVModel flag)
        {
            // For the three listed codes, ImageUrlChecked is replaced by the matching localized
            // menu string; flags with any other code are left unchanged.
            switch (flag.LangCode)
            {
                case "zs":
                    flag.ImageUrlChecked = LanguageManager.Lang.StringMenu_Han;
                    break;
                case "ug":
                    flag.ImageUrlChecked = LanguageManager.Lang.StringMenu_UG;
                    break;
                case "bo":
                    flag.ImageUrlChecked = LanguageManager.Lang.StringMenu_BO;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// initvars of this class
        /// </summary>
        private void InitVars()
        {
            // The start logo is hidden first. The demo models, background images and message
            // actions are then set up before the user, config and flag models are created.
            HideStartLogo();
            FileDemoModels = new ObservableCollection<DemoModel> { new DemoModel(), new DemoModel(), new DemoModel(), new DemoModel() };
            SetLoginBackImagePath();
            InitMessageActions();
            UserInfo = new UserInfoVModel();
            UserConfig = new UserConfigVModel();
            FlagLists = new ObservableCollection<FlagInfoVModel>();
            NotifyMenus = new ObservableCollection<MenuInfoVModel>();
            // The notify menus come from LocalClientService.GetUnLoginNotifyMenus with false,
            // replacing the empty collection assigned just before.
            NotifyMenus = new ObservableCollection<MenuInfoVModel>(LocalClientService.GetUnLoginNotifyMenus(false));
            StartLogoModel = new UIFireLogoModel();
            // IsNormalStartShow is set to true only for the Translator, Customize, VIP and Pro
            // domains; for other domains it keeps its current value.
            if (StaticService.CacheService.Current.DomainType == DomainType.Translator.ToString() ||
                StaticService.CacheService.Current.DomainType == DomainType.Customize.ToString() ||
                StaticService.CacheService.Current.DomainType == DomainType.VIP.ToString() ||
                StaticService.CacheService.Current.DomainType == DomainType.Pro.ToString()
                )
            {
                IsNormalStartShow = true;
            }
        }
        private void SetLoginBackImagePath()
        {
            if (StaticService.CacheService.Current.IsCustom)
            {
                // In a custom build, if any custom file name contains LoginBack, that file is
                // used, and the LoginLogo and MainLogo files are taken from the same list;
                // otherwise a zh-CN image named after the domain type is used.
                if (StaticService.CacheService.Current.CustomFiles.Any(X => X.Contains("LoginBack")))
                {
                    BackImagePath = StaticService.CacheService.Current.CustomFiles.First(X => X.Contains("LoginBack"));
                    LoginLogo = StaticService.CacheService.Current.CustomFiles.First(X => X.Contains("LoginLogo"));
                    MainLogo = StaticService.CacheService.Current.CustomFiles.First(X => X.Contains("MainLogo"));
                }
                else
                {
                    BackImagePath = $"Client.Common;component/Images/ComLogin/ChinaRegion/zh-CN/{StaticService.CacheService.Current.DomainType}.png";
                }

            }
            else
            {
                // SepicalLang zh-CN and ko-KR map to folders of the same name, and anything else
                // maps to en-US. For example, domain VIP with ja-JP resolves to .../en-US/VIP.png.
                var extend = StaticService.CacheService.Current.SepicalLang == "zh-CN" ? "zh-CN" : StaticService.CacheService.Current.SepicalLang == "ko-KR" ? "ko-KR" : "en-US";
                BackImagePath = $"Client.Common;component/Images/ComLogin/ChinaRegion/{extend}/{StaticService.CacheService.Current.DomainType}.png";
            }
        }
        /// <summary>
        /// GetFlagLists
        /// </summary>
        private void GetFlagLists()
        {
            var lists = new ObservableCollection<FlagInfoVModel>();
            // Five placeholder entries are created with Index 1 to 5 and no language codes.
            for (var i = 0; i < 5; i++)
            {
                lists.Add(new FlagInfoVModel
                {
                    Index = 1 + i,
                });
            }
            // The whole collection is replaced rather than filled in place, so bindings receive
            // the new list through the FlagLists setter.
            FlagLists = lists;
        }
        #endregion
    }
}

/*
 * Backs a settings dialog that loads the current user's preferences, theme, palette colours and
 * auto-login and auto-run flags, and exposes commands that change and save them. Loading starts
 * when a "SettingLoaded" message arrives, which runs InitData and then GetThemeStyles; the
 * constructor only builds sub-models and wires the commands through InitCommand. Most setting
 * changes are written into the shared UserConfiguration object and then broadcast as
 * "UpdateUserConfigrations" or a similar message, often with a callback that runs follow-up work.
 * Colour edits go straight to the Pallette held by the application's "paletteManager" resource,
 * and TmpBrushModels keeps the brushes loaded by InitBrushes so that reset and cancel can restore
 * them.
 */
using Client.Basic;
using static Client.Basic.LanguageManager;
using Client.Common.Base;
using Client.Common.Extessions;
using Client.Common.ViewModel;
using Client.Controls.Themes;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components.Views;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Microsoft.Win32;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// Serves as the data context of an interaction-request popup: Notification and
    /// FinishInteraction come from the host, and OKCommand or CancelCommand set the notification's
    /// Confirmed flag and then close the popup through FinishInteraction.
    /// </summary>
    public class SettingsViewModel : ViewModelBase, IInteractionRequestAware
    {
        /// <summary>
        /// 切换模式
        /// </summary>
        public SensiorSetUIModel SensiorSetUIModel { get; set; }
        public BasicSetUIModel BasicSetUIModel { get; set; }
        private bool _IsShowSelectProVersion = false;
        /// <summary>
        /// Every assignment writes the value as "True" or "False" text under the key
        /// IsShowProVersionSelected, so the read-back in InitData also rewrites the stored entry.
        /// </summary>
        public bool IsShowSelectProVersion
        {
            set
            {
                LocalClientService.SetDicStrsTableData("IsShowProVersionSelected", value.ToString());
                _IsShowSelectProVersion = value;
                this.RaisePropertyChanged("IsShowSelectProVersion");
            }
            get
            {
                return _IsShowSelectProVersion;
            }
        }
        private bool _IsProVersion;
        /// <summary>
        /// Set only by InitData, to true when CacheService's DomainType equals "Pro"; it is not
        /// saved anywhere.
        /// </summary>
        public bool IsProVersion
        {
            set
            {
                _IsProVersion = value;
                this.RaisePropertyChanged("IsProVersion");
            }
            get
            {
                return this._IsProVersion;
            }
        }
        private string _ColorName = "";
        /// <summary>
        /// Name of the checked palette, filled by GetThemeStyles and ChangeThemeColorCommand;
        /// DeleteCurrentColorCommand deletes the palette with this name.
        /// </summary>
        public string ColorName { 
            get
            {
                return _ColorName;
            }
            set
            {
                _ColorName = value;
                this.RaisePropertyChanged("ColorName");
            }
        }
        private string? _CustomColorName = "Custom";
        /// <summary>
        /// Name used when saving the current brushes and the default file name for export; it
        /// starts as "Custom" until GetThemeStyles or a theme or colour change replaces it.
        /// </summary>
        public string CustomColorName { 
            get
            {
                return _CustomColorName;
            }
            set
            {
                _CustomColorName = value;
                this.RaisePropertyChanged("CustomColorName");
            }
        }
        /// <summary>
        /// 显示附加
        /// </summary>
        public RelayCommand ShowAttchedCommand { set; get; }
        /// <summary>
        /// 隐藏附加
        /// </summary>
        public RelayCommand HideAttchedCommand { set; get; }
        private bool _IsShowAttched;
        /// <summary>
        /// Toggled only by ShowAttchedCommand and HideAttchedCommand.
        /// </summary>
        public bool IsShowAttched
        {
            set
            {
                _IsShowAttched = value;
                this.RaisePropertyChanged("IsShowAttched");
            }
            get
            {
                return this._IsShowAttched;
            }
        }
        private UserConfigVModel userConfig;
        /// <summary>
        /// View-facing copy of remember-password, transparent-image and start-location;
        /// EnableIsImageCommand and UpdateUserConfig compare it with UserConfiguration to decide
        /// whether anything must be saved.
        /// </summary>
        public UserConfigVModel UserConfig
        {
            set
            {
                userConfig = value;
                this.RaisePropertyChanged("UserConfig");
            }
            get
            {
                return userConfig;
            }
        }
        private bool _IsCustomColor = false;
        public bool IsCustomColor
        {
            get { return _IsCustomColor; }
            set
            {
                _IsCustomColor = value;
                this.RaisePropertyChanged("IsCustomColor");
            }
        }

        private double _ImageOpactity = 0;
        /// <summary>
        /// Kept on a 0 to 10 scale: InitData and OpacityChangedCommand multiply the 0 to 1 value by
        /// ten, so a stored 0.5 shows as 5.
        /// </summary>
        public double ImageOpacity
        {
            get { return _ImageOpactity; }
            set
            {
                _ImageOpactity = value;
                this.RaisePropertyChanged("ImageOpacity");
            }
        }
        private ObservableCollection<BrushVModel> _Brushes;
        /// <summary>
        /// Editable colour list shown by the view, ordered by SortBrush; AddCustomColorCommand
        /// saves its current contents when no import list is given.
        /// </summary>
        public ObservableCollection<BrushVModel> Brushes
        {
            set
            {
                _Brushes = value;
                this.RaisePropertyChanged("Brushes");
            }
            get
            {
                return _Brushes;
            }
        }
        /// <summary>
        /// Entity loaded by InitData; most commands change it and send it in messages, so it must
        /// be loaded before those commands run or they throw NullReferenceException.
        /// </summary>
        public UserConfiguration UserConfiguration { get; set; }
        /// <summary>
        /// 确定命令
        /// </summary>
        public RelayCommand OKCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// 背景图片命令
        /// </summary>
        public RelayCommand UpdateImageCommand { get; set; }
        /// <summary>
        /// 背景透明度命令
        /// </summary>
        public RelayCommand OpacityChangedCommand { get; set; }

        /// <summary>
        /// 颜色选择器发生变化时的命令
        /// </summary>
        public RelayCommand ColorChangedCommand { get; set; }

        /// <summary>
        /// 颜色选择器重置按钮
        /// </summary>
        public RelayCommand ResetColorCommand { get; set; }
        /// <summary>
        /// 重置所有更改的颜色为初始状态
        /// </summary>
        public RelayCommand ResetAllColorCommand { get; set; }
        /// <summary>
        /// 添加到自定义flags
        /// </summary>
        public RelayCommand AddCustomColorCommand { get; set; }
        /// <summary>
        /// 设置保存颜色的命令
        /// </summary>
        public RelayCommand SaveThemeColorCommand { get; set; }
        /// <summary>
        /// 删除当前颜色的命令
        /// </summary>
        public RelayCommand DeleteCurrentColorCommand { get; set; }

        /// <summary>
        /// 交互情况
        /// </summary>
        public Action FinishInteraction { get; set; }

        /// <summary>
        /// 设置界面的实体对象
        /// </summary>
        private ICallBackNotification _notification;
        /// <summary>
        /// The setter casts to ICallBackNotification, so a non-null notification of any other type
        /// throws InvalidCastException; OKCommand and CancelCommand write to it.
        /// </summary>
        public INotification Notification
        {
            get { return this._notification; }
            set
            {
                SetProperty(ref this._notification, (ICallBackNotification)value);
            }
        }


        /// <summary>
        /// 主题设置
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallThemeColorSettingsRequest { set; get; }
        #region 位置设置
        /// <summary>
        /// Takes a LocationEnum member name and saves it as the start location when it differs.
        /// </summary>
        public RelayCommand LocationCommand { set; get; }
        #endregion
        #region 导出路径
        private RelayCommand _ChangePathCommand;
        public RelayCommand ChangePathCommand
        {
            set
            {
                _ChangePathCommand = value;
                this.RaisePropertyChanged("ChangePathCommand");
            }
            get
            {
                return _ChangePathCommand;
            }
        }
        #endregion
        #region 翻译文本路径
        private RelayCommand _ChangePathCommand2;
        public RelayCommand ChangePathCommand2
        {
            set
            {
                _ChangePathCommand2 = value;
                this.RaisePropertyChanged("ChangePathCommand2");
            }
            get
            {
                return _ChangePathCommand2;
            }
        }
        #endregion
        #region 颜色文件
        /// <summary>
        /// 导出命令
        /// </summary>
        public RelayCommand ExportTelbezoColorFileCommand { set; get; }
        /// <summary>
        /// 打开颜色文件
        /// </summary>
        public RelayCommand OpenTelbezoColorFileCommand { set; get; }

        #endregion

        #region 主题样式
        /// <summary>
        /// 显示主题颜色选择节目
        /// </summary>
        public RelayCommand ShowThemeColorCommand { set; get; }


        /// <summary>
        /// 是否带透明
        /// </summary>
        public RelayCommand EnableIsImageCommand { set; get; }
        /// <summary>
        /// 是否显示菜单中的动画
        /// </summary>
        public RelayCommand HandleAniEnableCommand { set; get; }
        /// <summary>
        /// 是否显示控件的的绘制装饰
        /// </summary>
        public RelayCommand HandleShowAdornerCommand { get; set; }
        StyleToColorVModel _ThemeItem;
        public StyleToColorVModel ThemeItem
        {
            get { return _ThemeItem; }
            set
            {
                _ThemeItem = value;
                this.RaisePropertyChanged("ThemeItem");
            }
        }

        ObservableCollection<AttchedModel> _AttchedList;
        /// <summary>
        /// Holds one entry per AttchedType name, rebuilt by InitData each time settings load.
        /// </summary>
        public ObservableCollection<AttchedModel> AttchedList
        {
            get { return _AttchedList; }
            set
            {
                _AttchedList = value;
                this.RaisePropertyChanged("AttchedList");
            }
        }
        AttchedModel _AttchedItem;

        public AttchedModel AttchedItem
        {
            get { return _AttchedItem; }
            set
            {
                _AttchedItem = value;
                this.RaisePropertyChanged("AttchedItem");
            }
        }
        #region 导出的主题
        ObservableCollection<StyleToColorVModel> _Themes;
        /// <summary>
        /// Theme list with exactly the checked flags the service returns; ChangeThemeColorCommand
        /// reads the checked entry, so it needs GetThemeStyles to have run first.
        /// </summary>
        public ObservableCollection<StyleToColorVModel> Themes
        {
            get { return _Themes; }
            set
            {
                _Themes = value;
                this.RaisePropertyChanged("Themes");
            }
        }
     

        #endregion

       
        PaletteModelVModel _PaletteItem;
        public PaletteModelVModel PaletteItem
        {
            get { return _PaletteItem; }
            set
            {
                _PaletteItem = value;
                this.RaisePropertyChanged("PaletteItem");
            }
        }
        ObservableCollection<PaletteModelVModel> _PaletteLists = new ObservableCollection<PaletteModelVModel>();
        /// <summary>
        /// Starts as an empty collection so bindings have a list before loading;
        /// DeleteCurrentColorCommand treats its first entry as protected and falls back to it after
        /// a delete.
        /// </summary>
        public ObservableCollection<PaletteModelVModel> PaletteLists
        {
            get { return _PaletteLists; }
            set
            {
                _PaletteLists = value;
                this.RaisePropertyChanged("PaletteLists");
            }
        }
        #endregion

        /// <summary>
        /// 当前的UIlanguage
        /// </summary>
        private VersionModel _DomainUserInfo;
        /// <summary>
        /// Carries the UI language and the animation flag for binding, set from UserConfiguration
        /// in InitData.
        /// </summary>
        public VersionModel DomainUserInfo
        {
            get { return _DomainUserInfo; }
            set
            {
                _DomainUserInfo = value;
                this.RaisePropertyChanged("DomainUserInfo");
            }
        }
        string _ExportPath;
        /// <summary>
        /// Read from the string table key ExportPath in InitData and written back by
        /// ChangePathCommand.
        /// </summary>
        public string ExportPath
        {
            set
            {
                _ExportPath = value;
                this.RaisePropertyChanged("ExportPath");
            }
            get
            {
                return _ExportPath;
            }
        }
        string _TranslatePath;
        /// <summary>
        /// Read from the string table key TranslatePath in InitData and written back by
        /// ChangePathCommand2.
        /// </summary>
        public string TranslatePath
        {
            set
            {
                _TranslatePath = value;
                this.RaisePropertyChanged("TranslatePath");
            }
            get
            {
                return _TranslatePath;
            }
        }
        /// <summary>
        /// Instance used by most commands; some members are also called statically through the type
        /// name, and GetThemeStyles and UpdateImageCommand create their own local instance.
        /// </summary>
        public LocalClientService LocalClientService = new Service.WcfService.LocalClientService();
        /// <summary>
        /// cache中缓存的翻译方式
        /// </summary>
        TranslateMode? _TranslateMode;
        /// <summary>
        /// Mirrors CacheService's translate mode; SetTranslateModeCommand updates it after saving a
        /// new mode.
        /// </summary>
        public TranslateMode? TranslateMode
        {
            set
            {
                _TranslateMode = value;
                this.RaisePropertyChanged("TranslateMode");
            }
            get
            {
                return _TranslateMode;
            }
        }


        bool isAutoLogin;
        /// <summary>
        /// Bound to a checkbox; the value is saved only by RemenberAutoLoginCommand, and
        /// UpdateUserConfig may turn it off.
        /// </summary>
        public bool IsAutoLogin
        {
            set
            {
                isAutoLogin = value;
                this.RaisePropertyChanged("IsAutoLogin");
            }
            get { return isAutoLogin; }
        }
        bool isAutoRunWithSystem;
        /// <summary>
        /// Bound to a checkbox; only RemenberIsAutoRunWithSystemCommand registers or removes the
        /// system auto-run entry for it.
        /// </summary>
        public bool IsAutoRunWithSystem
        {
            set
            {
                isAutoRunWithSystem = value;
                this.RaisePropertyChanged("IsAutoRunWithSystem");
            }
            get { return isAutoRunWithSystem; }
        }

        /// <summary>
        /// 控制自动运行的命令
        /// </summary>
        public RelayCommand RemenberIsAutoRunWithSystemCommand { set; get; }

        /// <summary>
        /// 是否自动登录
        /// </summary>
        public RelayCommand RemenberAutoLoginCommand { set; get; }
        /// <summary>
        /// 改变颜色
        /// </summary>
        public RelayCommand ChangeThemeColorCommand { set; get; }
        /// <summary>
        /// 改变主题
        /// </summary>
        public RelayCommand ChangeThemeCommand { set; get; }
        /// <summary>
        /// 改变语言
        /// </summary>
        public RelayCommand ChangeUILangCommand { set; get; }

        /// <summary>
        /// 翻译方式
        /// </summary>
        public RelayCommand SetTranslateModeCommand { set; get; }

    

        /// <summary>
        /// Creates the sub-models and the popup request, subscribes to messages, and builds the
        /// commands; no setting data is read here, so properties loaded by InitData stay empty
        /// until "SettingLoaded" arrives.
        /// </summary>
        public SettingsViewModel()
        {
            this.UserConfig = new UserConfigVModel();
            BasicSetUIModel = new BasicSetUIModel();
            SensiorSetUIModel = new SensiorSetUIModel();
            CallThemeColorSettingsRequest = new InteractionRequest<ICallBackNotification>();
            // InitData runs synchronously first, then GetThemeStyles is awaited; each new
            // "SettingLoaded" message reloads everything and replaces Brushes with freshly read
            // values.
            MessageReceiver.MessageReceive(this, "SettingLoaded", async (data) =>
            {
                this.InitData();
               await this.GetThemeStyles();
            });
            MessageReceiver.MessageReceive(this, "UpdateMenuTranslateMode", (Arg) =>
            {

            });

            this.InitCommand();
        }

        /// <summary>
        /// Gives each known brush name a fixed display position and returns the list ordered by it;
        /// the input list itself is changed. Index comes from a running counter, so positions
        /// follow the statement order. Four names (ESSqureMenuEage, ESMFMenuBack, ESMFDarkTitle,
        /// ESMFDoubleNo) are added when absent, copying the value of a related brush. Every other
        /// listed name must already be present, because FirstOrDefault returns null for a missing
        /// one and setting Index on it throws NullReferenceException. Brushes not named here keep
        /// their existing Index.
        /// </summary>
        List<BrushVModel> SortBrush(List<BrushVModel> brushes)
        {
            int index = 0;
            // Trace with all names present: ESMainColor 0, ESBlurColor 1, ESSqureMenuEage 2,
            // ESCloseColor 3, the three window backgrounds 4 to 6, ESWhiteText 7, ESText 8,
            // ESMaskText 9, ESMFDarkBack 10.
            brushes.FirstOrDefault(T => T.Name == "ESMainColor").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESBlurColor").Index = index++;

            if (brushes.FirstOrDefault(T => T.Name == "ESSqureMenuEage") != null)
            {
                brushes.FirstOrDefault(T => T.Name == "ESSqureMenuEage").Index = index++;
            }
            else
            {
                // A missing ESSqureMenuEage is created at the next position, 2, with the
                // ESMainColor value, so the editor always shows this entry.
                brushes.Add(new BrushVModel()
                {
                    Index = index++,
                    Name = "ESSqureMenuEage",
                    Value = brushes.FirstOrDefault(T => T.Name == "ESMainColor").Value
                });
            }
            brushes.FirstOrDefault(T => T.Name == "ESCloseColor").Index = index++;

            brushes.FirstOrDefault(T => T.Name == "ESWindowHeaderBack").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESWindowNormalBack").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESWindowEnsureBack").Index = index++;

            brushes.FirstOrDefault(T => T.Name == "ESWhiteText").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESText").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESMaskText").Index = index++;

            brushes.FirstOrDefault(T => T.Name == "ESMFDarkBack").Index = index++;

            if (brushes.FirstOrDefault(T => T.Name == "ESMFMenuBack") != null)
            {
                brushes.FirstOrDefault(T => T.Name == "ESMFMenuBack").Index = index++;
            }
            else
            {
                // A missing ESMFMenuBack is created with the ESMFDarkBack value and takes the next
                // counter value.
                brushes.Add(new BrushVModel()
                {
                    Index = index++,
                    Name = "ESMFMenuBack",
                    Value = brushes.FirstOrDefault(T => T.Name == "ESMFDarkBack").Value
                });
            }

            // ESMFMenuBack receives another counter value here, so with all names present it ends
            // at 12 and ESMFDarkTitle takes 13; the rest follow up to ESMFDoubleNo at 19.
            brushes.FirstOrDefault(T => T.Name == "ESMFMenuBack").Index = index++;
            if (brushes.FirstOrDefault(T => T.Name == "ESMFDarkTitle") != null)
            {
                brushes.FirstOrDefault(T => T.Name == "ESMFDarkTitle").Index = index++;
            }
            else
            {
                brushes.Add(new BrushVModel()
                {
                    Index = index++,
                    Name = "ESMFDarkTitle",
                    Value = brushes.FirstOrDefault(T => T.Name == "ESMFDarkBack").Value
                });
            }

            brushes.FirstOrDefault(T => T.Name == "ESMFSelectedBack").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESMFText").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESMFDarkText").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESMenuForground").Index = index++;
            brushes.FirstOrDefault(T => T.Name == "ESMenuOverBack").Index = index++;
            if (brushes.FirstOrDefault(T => T.Name == "ESMFDoubleNo") != null)
            {
                brushes.FirstOrDefault(T => T.Name == "ESMFDoubleNo").Index = index++;
            }
            else
            {
                // A missing ESMFDoubleNo copies the ESMaskText value rather than a menu colour.
                brushes.Add(new BrushVModel()
                {
                    Index = index++,
                    Name = "ESMFDoubleNo",
                    Value = brushes.FirstOrDefault(T => T.Name == "ESMaskText").Value
                });
            }

            // OrderBy is a stable sort, so brushes that share an Index keep their input order.
            return brushes.OrderBy(T => T.Index).ToList();
        }
        /// <summary>
        /// Snapshot of the brushes as loaded by InitBrushes; ResetColorCommand,
        /// ResetAllColorCommand and CancelCommand restore the live palette from it. It stays null
        /// until InitBrushes finds a palette.
        /// </summary>
        List<BrushModel>? TmpBrushModels { set;get; }
        /// <summary>
        /// Loads brushes for the checked theme and colour into Brushes and TmpBrushModels from one
        /// of three sources: the file in CustomFiles whose name contains custom.dll, for a custom
        /// build whose checked colour is named after DomainType; the theme's own colour table for
        /// any other checked colour; or, when the theme has no checked colour, the user's saved
        /// brushes for the checked custom palette. A theme must be checked, since StyleName is read
        /// straight from the FirstOrDefault result.
        /// </summary>
        private void InitBrushes()
        {
            List<StyleToColorVModel> styles = LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType);
            string themeName = styles.FirstOrDefault(t => t.IsChecked).StyleName;

            string colorName = "";
            // A checked colour inside the theme means a built-in or domain colour is active; none
            // checked means a user palette is active.
            if (styles.FirstOrDefault(t => t.IsChecked).ColorNames.FirstOrDefault(T => T.IsChecked) != null)
            {
                colorName = styles.FirstOrDefault(t => t.IsChecked).ColorNames.FirstOrDefault(T => T.IsChecked).Name;
                if (CacheService.Current.IsCustom && (colorName == CacheService.Current.DomainType.ToString()))
                {

                    // First throws InvalidOperationException when no CustomFiles entry contains
                    // custom.dll; a null result from the loader leaves Brushes and TmpBrushModels
                    // unchanged.
                    List<BrushModel> brushes = LocalClientService.LoadTelbezoColorFile(CacheService.Current.CustomFiles.First(t => t.ToLower().Contains("custom.dll")));
                    if (brushes != null)
                    {
                        this.Brushes = new ObservableCollection<BrushVModel>(SortBrush(brushes.Select(t => ExtendBrushModelMapper.MapEntityToVModel(t)).ToList()));
                        TmpBrushModels = brushes.Select(t => new BrushModel() { Name = t.Name, Value = t.Value }).ToList();
                    }
                }
                else
                {
                    var bitems = LocalClientService.GetColorBrushes(themeName, colorName);
                    // GetColorBrushes returns pairs whose Item1 is the brush name and Item2 the
                    // colour text.
                    List<BrushVModel> brushes = bitems.Select(T => new BrushVModel() { Name = T.Item1, Value = T.Item2 }).ToList();
                    this.Brushes = new ObservableCollection<BrushVModel>(SortBrush(brushes));
                    // Built from bitems a second time, so the snapshot holds separate objects and
                    // edits made through Brushes leave it intact.
                    TmpBrushModels =
              bitems.Select(T => new BrushModel() { Name = T.Item1, Value = T.Item2 }).ToList();
                }


            }
            else
            {
                // Result blocks the calling thread until the async lookup completes.
                List<PaletteModelVModel> colors = LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(), new List<PaletteModelVModel>()).Result;
                if (colors.Count() != 0)
                {
                    // With any entries returned, one must be checked, otherwise reading Name
                    // throws NullReferenceException.
                    colorName = colors.FirstOrDefault(T => T.IsChecked).Name;
                    List<BrushModel> brushes = LocalClientService.GetCustomBrushes(CacheService.Current.User.UserName.ToLower(), themeName, colorName);
                    var viewModels = brushes.Select(T => ExtendBrushModelMapper.MapEntityToVModel(T)).ToList();
                    this.Brushes = new ObservableCollection<BrushVModel>(SortBrush(viewModels));
                    // Here the snapshot is the same list the service returned, while Brushes holds
                    // mapped view-model objects.
                    TmpBrushModels = brushes;
                }
            }
        }

        /// <summary>
        /// Reads every setting into the bound properties. Order matters: UserConfiguration is
        /// assigned before UserConfig, DomainUserInfo and ImageOpacity read from it, and
        /// InitBrushes runs after it.
        /// </summary>
        protected void InitData()
        {
            base.LoadedAction();
           
            IsProVersion = CacheService.Current.DomainType == "Pro";
            // Only a stored "true" or "false" in any letter case is applied; other text leaves the
            // current value, so bool.Parse never sees it.
            string? show = Service.WcfService.LocalClientService.GetDicStrsTableData("IsShowProVersionSelected");
            if (!string.IsNullOrEmpty(show))
            {
                if (show.ToLower() == "true" || show.ToLower() == "false")
                {
                    // Going through the property setter writes the value back under the same key.
                    IsShowSelectProVersion = bool.Parse(show);
                }
            }

            // A stored "True" or "False" must exist for this user, because bool.Parse throws on
            // null and on any other text.
            IsAutoLogin = bool.Parse(LocalClientService.GetAdditional(CacheService.Current.User.UserName, "IsAutoLogin")!);

            string runKey = LocalClientService.GetAdditional(CacheService.Current.User.UserName, "IsAutoRunWithSystem")!;

            // When no auto-run value is stored, IsAutoRunWithSystem keeps its current value and
            // the link check is skipped.
            if (runKey != null)
            {
                IsAutoRunWithSystem = bool.Parse(runKey);
                // The executable path is the current directory joined with ProjectName plus
                // ".exe"; for ProjectName "App" it ends in "\App.exe".
                string appAddress = Path.Combine(Environment.CurrentDirectory, $"{CacheService.Current.ProjectName}.exe");
                //检查完整性
                if (!LocalClientService.HasAutoRunInk(appAddress) && IsAutoRunWithSystem)
                {
                    IsAutoRunWithSystem = false;
                    LocalClientService.SetAdditional("IsAutoRunWithSystem", "false");
                }
            }
            var tPath = Service.WcfService.LocalClientService.GetDicStrsTableData("TranslatePath");
            var ePath = Service.WcfService.LocalClientService.GetDicStrsTableData("ExportPath");
            this.TranslateMode = CacheService.Current.TranslateMode;
            // The filter compares each key with the lowercased user name, so only configuration
            // stored under the lowercase name matches.
            UserConfiguration = UserConfigurationMapper.MapVmodelToEntity(LocalClientService.GetUserConfiguration((y, k) => { return y == CacheService.Current.User.UserName.ToLower(); }));
          
            ExportPath = ePath;
           
            UserConfig = new UserConfigVModel()
            {
                IsRemembered = this.UserConfiguration.IsRemenbered,
                EnableImage = UserConfiguration.EnableTransImage,
                Location = UserConfiguration.StartLocation
            };
            TranslatePath = tPath;
            DomainUserInfo = new VersionModel()
            {
                UILanguage = UserConfiguration.UILang,
                EnabledAni = UserConfiguration.EffectType == EffectType.FadeIn
            };
            // The stored value is scaled by ten and broadcast as "UpdateSliderValue", so a stored
            // 0.5 moves the slider to 5.
            this.ImageOpacity = UserConfiguration.ImageOpacity * 10;
            MessageBase.NotifyObject("UpdateSliderValue",ImageOpacity);
     
            this.InitBrushes();
            IsCustomColor = false;
            // One AttchedModel per AttchedType name in enum declaration order; Enum.Parse on each
            // name returns that same member.
            AttchedList = new ObservableCollection<AttchedModel>(Enum.GetNames(typeof(AttchedType)).Select(t =>
             {
                 AttchedModel model = new();
                 model.Name = t;
                 model.AttchedType = (AttchedType)Enum.Parse(typeof(AttchedType), t);
                 return model;
             }));
            // A member whose lowercased name is "snow" must exist, or First throws
            // InvalidOperationException.
            AttchedItem = AttchedList.First(T => T.Name.ToLower() == "snow");
        }
        /// <summary>
        /// Fills Themes and PaletteLists on a thread-pool thread, then sets ColorName and
        /// CustomColorName from the checked palette. Both collections are replaced whole. The
        /// colour names passed to GetCustomColorNames come from the checked theme: those named
        /// after DomainType plus those past index 11, so a theme with 14 names contributes
        /// positions 12 and 13 besides the domain one.
        /// </summary>
        public Task GetThemeStyles()
        {
            return Task.Run(async () =>
            {
                LocalClientService LocalClientService = new Service.WcfService.LocalClientService();
                Themes = new ObservableCollection<StyleToColorVModel>(LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType));

                var colors = await LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(), Themes.FirstOrDefault(T => T.IsChecked).ColorNames.Where(T0 => T0.Name == CacheService.Current.DomainType.ToString() || Themes.FirstOrDefault(T => T.IsChecked).ColorNames.IndexOf(T0) > 11).ToList());
                var datas = colors;
                // For a custom build, the preview CoreColor of the DomainType palette is taken
                // from ESMainColor in the custom.dll file; First throws if that file has no
                // ESMainColor entry.
                if (CacheService.Current.IsCustom)
                {

                    if (datas.Any(T => T.Name == CacheService.Current.DomainType.ToString()))
                    {
                        List<BrushModel> brushes = LocalClientService.LoadTelbezoColorFile(CacheService.Current.CustomFiles.First(t => t.ToLower().Contains("custom.dll")));
                        if (brushes != null)
                        {
                            datas.First(T => T.Name == CacheService.Current.DomainType.ToString()).CoreColor = brushes.First(T => T.Name == "ESMainColor").Value;
                        }
                    }
                }

                PaletteLists = new ObservableCollection<PaletteModelVModel>(datas);
                if (PaletteLists.FirstOrDefault(T => T.IsChecked) != null)
                {
                    // If no palette is checked, both names keep their previous values.
                    CustomColorName = ColorName = PaletteLists.FirstOrDefault(T => T.IsChecked).Name;
                }
            });
        }
        /// <summary>
        /// Creates every command. Several commands run others through their properties at execution
        /// time (the open-file command runs SaveThemeColorCommand, which runs
        /// AddCustomColorCommand; delete runs ChangeThemeColorCommand; cancel runs
        /// ResetAllColorCommand), so the order in which they are created here does not matter.
        /// </summary>
        private void InitCommand()
        {
            // Saves IsAutoLogin only when it differs from the stored value. Turning it on while
            // remember-password is off also turns remember-password on and broadcasts the changed
            // configuration.
            this.RemenberAutoLoginCommand = new RelayCommand(() =>
            {
                bool Value = bool.Parse(LocalClientService.GetAdditional(CacheService.Current.User.UserName, "IsAutoLogin")!);
                //检查自动登录设置
                if (Value != IsAutoLogin)
                {
                    //检查记住密码
                    if (IsAutoLogin && !UserConfig.IsRemembered)
                    {
                        UserConfig.IsRemembered = true;
                        if (UserConfiguration.IsRemenbered != UserConfig.IsRemembered)
                        {
                            UserConfiguration.IsRemenbered = UserConfig.IsRemembered;
                            MessageBase.NotifyObject("UpdateUserConfigrations", UserConfiguration);
                        }
                    }
                    //保存到本地配置文件
                    LocalClientService.SetAdditional("IsAutoLogin", IsAutoLogin.ToString());
                }
            });
            // A missing stored value counts as "false". When the checkbox differs, SetAutoRun adds
            // or removes the system entry; on success the new value is saved, and on failure the
            // checkbox is cleared, the previous text is written back and a message is shown.
            this.RemenberIsAutoRunWithSystemCommand = new RelayCommand(() =>
            {
                string Value = LocalClientService.GetAdditional(CacheService.Current.User.UserName, "IsAutoRunWithSystem")!;
                //检查自动运行设置
                if (Value == null)
                {
                    Value = "false";
                }
                bool v = bool.Parse(Value!);
                if (v != IsAutoRunWithSystem)
                {
                    // The auto-run entry is named ProjectName followed by "AutoRun", so "App"
                    // registers as "AppAutoRun".
                    string appName = CacheService.Current.ProjectName + "AutoRun";
                    string appAddress = Path.Combine(Environment.CurrentDirectory, $"{CacheService.Current.ProjectName}.exe");
                    var suc = LocalClientService.SetAutoRun(appName, appAddress, IsAutoRunWithSystem);
                    if (suc) LocalClientService.SetAdditional("IsAutoRunWithSystem", IsAutoRunWithSystem.ToString());
                    else
                    {
                        IsAutoRunWithSystem = false;
                        LocalClientService.SetAdditional("IsAutoRunWithSystem", Value);
                        MessageBase.Info(LanguageManager.Lang.StringLabel_AutoRunFailed);
                    }
                }
            });
            // The parameter is a TranslateMode member name; Enum.Parse throws on unknown text.
            // Nothing is saved when it equals the cached mode. The configuration is read again
            // from storage, matching user names without regard to case, before the mode is saved
            // and "UpdateMenuTranslateMode" is broadcast.
            this.SetTranslateModeCommand = new RelayCommand((obj) =>
            {
                TranslateMode translateMode = (TranslateMode)System.Enum.Parse(typeof(TranslateMode), obj.ToString());
                if (CacheService.Current.TranslateMode == translateMode)
                {
                    return;
                }
                //更改保存
                UserConfigurationVModel userConfiguration = LocalClientService.GetUserConfiguration((Y, K) => { return Y.ToLower() == CacheService.Current.User.UserName.ToLower(); });
                LocalClientService.SaveTranslateMode(userConfiguration, translateMode);
                MessageBase.Notify("UpdateMenuTranslateMode", "");
                this.TranslateMode = translateMode;
            });
            ShowAttchedCommand = new RelayCommand(() =>
            {
                IsShowAttched = true;
            });
            HideAttchedCommand = new RelayCommand(() =>
            {
                IsShowAttched = false;
            });
            // The first palette in PaletteLists is refused with a message; First throws if the
            // list is empty. After confirmation the colour named ColorName is deleted for the
            // current ThemeName, and ChangeThemeColorCommand switches to the first palette, which
            // reloads the lists and brushes.
            DeleteCurrentColorCommand = new RelayCommand(() =>
            {
                if (ColorName == PaletteLists.First().Name)
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_DontDeleteColor);
                    return;
                }
                MessageBase.Confirm($"{LanguageManager.Lang.StringMsg_EnsureDeleteColor}{" " + ColorName}?", () =>
                {
                    LocalClientService.DeleteColorBrushes(CacheService.Current.User.UserName.ToLower(), CacheService.Current.ThemeName, ColorName);

                    //这个地方是为了强制刷新预览图片
                    PaletteModelVModel palette = PaletteLists.First();
                    this.ChangeThemeColorCommand.Execute(palette);
                });
            });
            ExportTelbezoColorFileCommand = new RelayCommand(() =>
            {
                //界面弹出方向选择
                SaveFileDialog dlg = new SaveFileDialog();
                // The filter is a label in parentheses followed by the *.telbezo pattern,
                // separated by a bar.
                dlg.Filter = $"({LanguageManager.Lang.StringLabel_TELBEZOFile }) | *.telbezo;";
                dlg.RestoreDirectory = true;
                dlg.FileName = CustomColorName;
                if (dlg.ShowDialog() == true)
                {
                    //保存文件
                    Client.Controls.Themes.PaletteManager PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                    // Reflection reads every Color-typed property of Pallette, pairing the
                    // property name with Color.ToString text such as "#FF336699".
                    var items = typeof(Client.Controls.Themes.Pallette).GetProperties().Where(p => p.PropertyType == typeof(Color)).Select(T => new BrushModel() { Name = T.Name, Value = T.GetValue(PaletteManager.Pallette).ToString() }).ToList();
                    // A false result from the file writer is reported with a save-failed message;
                    // nothing else changes.
                    bool state = LocalClientService.BuildTelbezoColorFile(dlg.FileName, items);
                    if (!state) MessageBase.Info(LanguageManager.Lang.StringMsg_SaveFailed);
                }
            });

            OpenTelbezoColorFileCommand = new RelayCommand(() =>
            {
                // Returns whether a file was chosen and the chosen path.
                var (isChoose, path) = LocalClientService.ShowOpenColorFileDirectory();
                if (isChoose == true)
                {
                    var brushModels = LocalClientService.LoadTelbezoColorFile(path);
                    if (brushModels != null)
                    {
                        brushModels.ForEach(brush =>
                        {
                            // Each loaded brush is printed to the console as a SolidColorBrush
                            // resource line with its name as the key.
                            var sol = $"<SolidColorBrush x:Key =\"{brush.Name}\" Color =\"{brush.Value}\"/>";
                            Console.WriteLine(sol);
                        });
                        // Passes the list ["Import", file name without extension, brushes], which
                        // SaveThemeColorCommand treats as an import; "Ocean.telbezo" would be
                        // saved as the palette "Ocean".
                        this.SaveThemeColorCommand.Execute(new List<object>() { "Import", Path.GetFileNameWithoutExtension(path), brushModels });
                    };
                };
            });

            // Accepts either a value from the view, meaning save the current Brushes under
            // CustomColorName, or a three-item list from an import, where item 1 is the name and
            // item 2 the brushes. The name is compared with the existing palette names: a new name
            // asks to save, an existing one asks to replace. Both paths pass the work to
            // AddCustomColorCommand, with either the name or a one-entry dictionary from name to
            // brushes.
            SaveThemeColorCommand = new RelayCommand(async (obj) =>
            {
                var type = obj.ToString();
                bool isImport = false;
                string? colorName = CustomColorName;
                List<BrushModel>? brushes = null;

                if (obj is List<object> items)
                {
                    colorName = items[1].ToString();
                    brushes = items[2] as List<BrushModel>;
                    isImport = true;
                }
                // An empty or whitespace name stops here with a message.
                if (string.IsNullOrWhiteSpace(colorName))
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_SaveColorNullName);
                    return;
                }
                ObservableCollection<StyleToColorVModel> Themes = new ObservableCollection<StyleToColorVModel>(LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType));

                // Colour names taken from the checked theme are those named after DomainType plus
                // those past index 5.
                var colors = await LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(), Themes.FirstOrDefault(T => T.IsChecked).ColorNames.Where(T0 => T0.Name == CacheService.Current.DomainType.ToString() || Themes.FirstOrDefault(T => T.IsChecked).ColorNames.IndexOf(T0) > 5).ToList());
                ObservableCollection<PaletteModelVModel> palettes = new ObservableCollection<PaletteModelVModel>(colors);

                // The duplicate check compares names exactly, including letter case.
                bool isAdd = !palettes.Any(T => T.Name == colorName);

                if (isAdd)
                {
                    MessageBase.Confirm($"{LanguageManager.Lang.StringMsg_EnsureSaveColorName} {colorName}？", () =>
                      {
                          if (isImport)
                          {
                              Dictionary<string, List<BrushModel>> keys = new Dictionary<string, List<BrushModel>>();
                              keys.Add(colorName, brushes);
                              this.AddCustomColorCommand.Execute(keys);
                              return;
                          }
                          this.AddCustomColorCommand.Execute(colorName);
                      }, () =>
                      {

                      });
                }
                else
                {
                    // Replacing the checked palette is allowed only when it is custom; a checked
                    // built-in palette of that name is refused with a message.
                    if (palettes.FirstOrDefault(t => t.IsChecked).Name == colorName)
                    {
                        if (!palettes.FirstOrDefault(t => t.IsChecked).IsCustom)
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_DontChangeDefaultColorName);
                            return;
                        }
                    }
                    MessageBase.Confirm($"{LanguageManager.Lang.StringMsg_HasExistsColorName} {colorName}{LanguageManager.Lang.StringMsg_EnsureReplace}", () =>
                    {
                        if (isImport)
                        {
                            Dictionary<string, List<BrushModel>> keys = new Dictionary<string, List<BrushModel>>();
                            keys.Add(colorName, brushes);
                            this.AddCustomColorCommand.Execute(keys);
                            return;
                        }
                        this.AddCustomColorCommand.Execute(colorName);
                    },
                    () =>
                     {
                     });
                }
            });
            // Saves brushes under a name for the current ThemeName: a plain name saves the current
            // Brushes, while a dictionary saves the brushes of its first key. It then sends
            // "SetThemeColor" with (theme, name, true) and, in the callback, sets the user's
            // active colour to the new name, rebuilds that theme's colour list, broadcasts the
            // configuration and reloads Themes, PaletteLists and Brushes.
            AddCustomColorCommand = new RelayCommand(async (obj) =>
            {
                // For a dictionary, ToString gives the type name, which the next branch replaces
                // with the first key.
                var customName = obj.ToString();
                var brushes = this.Brushes;
                if (obj is Dictionary<string, List<BrushModel>> items)
                {
                    customName = items.Keys.First();
                    brushes = new ObservableCollection<BrushVModel>(items[customName].Select(T => ExtendBrushModelMapper.MapEntityToVModel(T)));
                }
                await LocalClientService.SetCustomColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.ThemeName, customName, brushes.Select(T => ExtendBrushModelMapper.MapVmodelToEntity(T)).ToList());
                //这里发送消息强制刷新fillcolor
                MessageBase.NotifyCallBack("SetThemeColor", async () =>
                {
                    var LoginUser = UserConfigurationMapper.MapVmodelToEntity(LocalClientService.GetUserConfiguration((y, k) => { return y == CacheService.Current.User.UserName.ToLower(); }));
                    LoginUser.ThemeName = CacheService.Current.ThemeName;
                    LoginUser.ColorName = customName;
                    List<StyleToColorVModel> styles = LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType);
                    // First throws if CacheService's ThemeName is not among the freshly read
                    // themes.
                    LoginUser.Colors[CacheService.Current.ThemeName] = styles.First(t => t.StyleName == CacheService.Current.ThemeName).ColorNames.Select(t => t.Name).ToList();
                    MessageBase.NotifyObject("UpdateUserConfigrations", LoginUser);
                    await this.GetThemeStyles();
                    // InitBrushes runs after GetThemeStyles, so TmpBrushModels then holds the
                    // saved palette and a later reset returns to it.
                    this.InitBrushes();
                    IsCustomColor = false;
                }, (CacheService.Current.ThemeName, customName, true));
            });
            // Restores one colour on the live Pallette from TmpBrushModels by property name; the
            // Brushes list itself is not changed. The snapshot must contain that name or First
            // throws, and ColorConverter parses text such as "#FF336699".
            ResetColorCommand = new RelayCommand((obj) =>
            {
                BrushVModel model = obj as BrushVModel;
                if (model == null) return;
                Client.Controls.Themes.PaletteManager PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                PropertyInfo u = typeof(Client.Controls.Themes.Pallette).GetProperties().FirstOrDefault(T => T.Name == model.Name);

                u.SetValue(PaletteManager.Pallette, (Color)ColorConverter.ConvertFromString(TmpBrushModels.First(T => T.Name == model.Name).Value));

             });

            // Writes every snapshot colour back into the live Pallette and rebuilds Brushes from
            // the snapshot; TmpBrushModels must not be null, which CancelCommand checks before
            // calling.
            ResetAllColorCommand = new RelayCommand(() =>
            {
                this.TmpBrushModels.ForEach(model =>
                {
                    Client.Controls.Themes.PaletteManager PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                    // A snapshot name with no matching Pallette property gives a null
                    // PropertyInfo, and SetValue on it throws.
                    PropertyInfo u = typeof(Client.Controls.Themes.Pallette).GetProperties().FirstOrDefault(T => T.Name == model.Name);
                    u.SetValue(PaletteManager.Pallette, (Color)ColorConverter.ConvertFromString(model.Value));
                });
                this.Brushes = new ObservableCollection<BrushVModel>(SortBrush(TmpBrushModels.Select(t => ExtendBrushModelMapper.MapEntityToVModel(t)).ToList()));
            });
            // Live preview of an edited colour: the value is written into the Pallette property
            // with the brush's name and nothing is saved; CancelCommand undoes it through
            // ResetAllColorCommand.
            ColorChangedCommand = new RelayCommand((obj) =>
            {
                Client.Controls.Themes.PaletteManager PaletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                BrushVModel model = obj as BrushVModel;
                PropertyInfo u = typeof(Client.Controls.Themes.Pallette).GetProperties().FirstOrDefault(T => T.Name == model.Name);

                u.SetValue(PaletteManager.Pallette, (Color)ColorConverter.ConvertFromString(model.Value));
            });
            OpacityChangedCommand = new RelayCommand((obj) =>
            {
                // Scales the slider value by ten, so 0.7 shows as 7; the value is not saved here.
                this.ImageOpacity = double.Parse(obj.ToString()) * 10;


            });

            // Runs only when the image dialog returns true: the path goes into the cache, the
            // image is sent with SetUserBackImg and read back with GetUserBackImg, and the
            // configuration carrying the new BigImagePath is broadcast, with UserConfiguration
            // updated in the callback.
            UpdateImageCommand = new RelayCommand(async () =>
            {
                var (value, path) = SettingsViewModel.ShowOpenImageDialog();
                if (value == true)
                {
                    CacheService.Current.ImagePath = path;

                    var palette = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                    //保存数据库
                    LocalClientService LocalClientService = new Service.WcfService.LocalClientService();
                    var LoginUser = LocalClientService.GetUserConfiguration((y, k) => { return y == CacheService.Current.User.UserName.ToLower(); });
                    LoginUser.BigImagePath = CacheService.Current.ImagePath;
                    //存储图片到服务器
                    await Client.Service.WcfService.LocalClientService.SetUserBackImg(CacheService.Current.User.UserName, CacheService.Current.ImagePath);

                    //获取一遍加载到缓存
                    var data = await Client.Service.WcfService.LocalClientService.GetUserBackImg(CacheService.Current.User.UserName);

                    if (UserConfiguration.EnableTransImage)
                    {
                        palette.IsImage = !UserConfiguration.EnableTransImage;
                        palette.IsImage = true;
                    }

                    MessageBase.NotifyCallBack("UpdateUserConfigrations", () =>
                    {
                        UserConfiguration.BigImagePath = CacheService.Current.ImagePath;
                    }, LoginUser);

                }
            });
            // Opens the nested theme colour popup through CallThemeColorSettingsRequest, titled
            // with the Settings menu label.
            ShowThemeColorCommand = new RelayCommand(() =>
            {
                string title = LanguageManager.Lang.StringMenu_Settings;
                this.CallThemeColorSettingsRequest.Raise(new CallBackNotification() { Title = title },
              (r) =>
              {
                  r.Confirmed.TrueAction(() =>
                  {
                  });
              });
            });
            /// <summary>
            /// 透明度
            /// </summary>
            EnableIsImageCommand = new RelayCommand(() =>
            {
                // Saves only when the checkbox differs from the stored flag; the callback applies
                // the transparency and broadcasts "UpdateUserImageTransparent".
                if (UserConfiguration.EnableTransImage != UserConfig.EnableImage)
                {
                    UserConfiguration.EnableTransImage = UserConfig.EnableImage;
                    MessageBase.NotifyCallBack("UpdateUserConfigrations", () =>
                    {
                        LocalClientService.EnableIsImage(UserConfig.EnableImage);
                        MessageBase.Notify("UpdateUserImageTransparent");
                    }, UserConfiguration);
                }
            });
            /// <summary>
            /// 画圈控件指示
            /// </summary>
            HandleShowAdornerCommand = new RelayCommand((obj) =>
            {
                // The parameter is "True" or "False" text; the flag goes into CacheService and
                // UserConfiguration is then saved through SaveExtend.
                CacheService.Current.ShowAdorner =bool.Parse(obj.ToString());
                LocalClientService.SaveExtend(UserConfiguration, true);
            });

            HandleAniEnableCommand = new RelayCommand((obj) =>
            {

                // A true parameter maps to FadeIn and false to None; nothing happens when the
                // mapped effect already matches. The callback sets TimeManger.IsZero to true when
                // an effect is on and notifies animation listeners.
                if (UserConfiguration.EffectType != ((bool.Parse(obj.ToString())) ? EffectType.FadeIn : EffectType.None))
                {
                    UserConfiguration.EffectType = bool.Parse(obj.ToString()) ? EffectType.FadeIn : EffectType.None;
                    MessageBase.NotifyCallBack("UpdateUserConfigrations", () =>
                    {
                        TimeSpanManager.TimeManger.IsZero = UserConfiguration.EffectType != EffectType.None;
                        LocalClientService.ChangeTimeSpan(UserConfiguration.EffectType != EffectType.None);
                        MessageBase.Notify("HandleRepeatAni");
                        MessageBase.Notify("UpdateAniEnabled");
                    }, UserConfiguration);
                }
            });
            ChangePathCommand = new RelayCommand((obj) =>
            {
                // The path is stored under ExportPath before the bound property changes.
                LocalClientService.SetDicStrsTableData("ExportPath", obj.ToString());
                this.ExportPath = obj.ToString();
            });
            ChangePathCommand2 = new RelayCommand((obj) =>
            {
                // The path is stored under TranslatePath before the bound property changes.
                LocalClientService.SetDicStrsTableData("TranslatePath", obj.ToString());
                this.TranslatePath = obj.ToString();
            });

            OKCommand = new RelayCommand(() =>
            {

                // The notification must already be set or this throws NullReferenceException;
                // FinishInteraction is called only if the host has assigned it.
                _notification.Confirmed = true;
                FinishInteraction?.Invoke();

            }, () =>
            {
                return true;
            });

            //取消命令
            CancelCommand = new RelayCommand(() =>
            {
                // Restores live palette colours from the snapshot when one exists and clears
                // CallBackItems before reporting the popup as not confirmed.
                if (TmpBrushModels != null) ResetAllColorCommand.Execute(null);
                _notification.CallBackItems = null;
                _notification.Confirmed = false;
                FinishInteraction?.Invoke();

            });

            LocationCommand = new RelayCommand((obj) =>
            {
                string? location = obj.ToString();
                // The parameter is a LocationEnum member name; it is saved only when it differs,
                // and UserConfig.Location follows in the message callback.
                if (UserConfiguration.StartLocation != (LocationEnum)Enum.Parse(typeof(LocationEnum), location.ToString()))
                {
                    UserConfiguration.StartLocation = (LocationEnum)Enum.Parse(typeof(LocationEnum), location.ToString());
                    MessageBase.NotifyCallBack("UpdateUserConfigrations", () =>
                    {
                        this.UserConfig.Location = UserConfiguration.StartLocation;
                    }, UserConfiguration);
                }
            });

            // Switches the active colour within the checked theme; Themes must be loaded with a
            // checked theme and the parameter must be a PaletteModelVModel, or a
            // NullReferenceException follows. When theme or colour differs it sends
            // "SetThemeColor" with (theme, colour, IsCustom); the callback records both names,
            // rebuilds the colour list for CacheService's ThemeName, broadcasts the configuration
            // and reloads Themes, PaletteLists and Brushes.
            ChangeThemeColorCommand = new RelayCommand((obj) =>
            {
                PaletteModelVModel model = obj as PaletteModelVModel;
                string themeName = this.Themes.FirstOrDefault(T => T.IsChecked).StyleName;
                string colorName = model.Name;
                if (UserConfiguration.ThemeName != themeName || UserConfiguration.ColorName != colorName)
                {
                    MessageBase.NotifyCallBack("SetThemeColor", async () =>
                    {
                        UserConfiguration.ThemeName = themeName;
                        UserConfiguration.ColorName = colorName;
                        this.Themes = new ObservableCollection<StyleToColorVModel>(LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType));

                        // Here too the colour names passed along are those named after DomainType
                        // plus those past index 5 of the checked theme.
                        var colors = await LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(), Themes.FirstOrDefault(T => T.IsChecked).ColorNames.Where(T0 => T0.Name == CacheService.Current.DomainType.ToString() || Themes.FirstOrDefault(T => T.IsChecked).ColorNames.IndexOf(T0) > 5).ToList());
                        var datas = colors;

                        UserConfiguration.Colors[CacheService.Current.ThemeName] = datas.Select(p => p.Name).ToList();
                        MessageBase.NotifyObject("UpdateUserConfigrations", UserConfiguration);
                        ColorName = model.Name;
                        CustomColorName = ColorName ?? "";
                        await this.GetThemeStyles();
                        this.InitBrushes(); 
                    }, (themeName, colorName, model.IsCustom));
                }
            });
            ChangeThemeCommand = new RelayCommand((obj) =>
            {
                StyleToColorVModel model = obj as StyleToColorVModel;
                string themeName = model.StyleName;
                // CustomColorName becomes the theme name on every call, even when the theme is
                // unchanged.
                CustomColorName = themeName ?? "";
                if (UserConfiguration.ThemeName != themeName)
                {
                   
                    // On a theme change the callback reloads themes and brushes, then resets the
                    // active colour to CacheService's DomainType and broadcasts the configuration.
                    MessageBase.NotifyCallBack("SetTheme", async () =>
                    {
                        await this.GetThemeStyles();
                        this.InitBrushes();
                        UserConfiguration.ThemeName = themeName;
                        UserConfiguration.ColorName = CacheService.Current.DomainType;
                        MessageBase.NotifyObject("UpdateUserConfigrations", UserConfiguration);
                    }, themeName);
                }
            });

            ChangeUILangCommand = new RelayCommand((obj) =>
            {
                // Compares the language as text and acts only on a change; the configuration is
                // broadcast from the "UpdateLangMenus" callback.
                if (UserConfiguration.UILang != obj.ToString())
                {
                    UserConfiguration.UILang = obj.ToString();
                    MessageBase.NotifyCallBack("UpdateLangMenus", () =>
                    {
                        MessageBase.NotifyObject("UpdateUserConfigrations", UserConfiguration);
                    },
                        UserConfiguration.UILang
                        );
                }
            });
        }


        /// <summary>
        /// Reconciles the two login flags: auto-login is turned off when remember-password is off,
        /// and a changed remember-password value is copied into UserConfiguration and broadcast.
        /// </summary>
        public void UpdateUserConfig()
        {
            if (IsAutoLogin && !UserConfig.IsRemembered)
            {
                IsAutoLogin = false;
                // With IsAutoLogin now false, the command writes "False" only if "True" was
                // stored, and its remember-password branch is skipped.
                RemenberAutoLoginCommand.Execute(null);
            }
            if (UserConfiguration.IsRemenbered != UserConfig.IsRemembered)
            {
                UserConfiguration.IsRemenbered = UserConfig.IsRemembered;
                MessageBase.NotifyObject("UpdateUserConfigrations", UserConfiguration);
            }
        }
        /// <summary>
        /// Returns the dialog result, which is true, false or null, along with the chosen file
        /// name, which is an empty string when nothing was picked; the filter lists png, jpg, bmp,
        /// jpeg and gif under a label.
        /// </summary>
        static internal (bool?, string) ShowOpenImageDialog()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = $"({LanguageManager.Lang.StringLabel_ImageFile}) | *.png; *.jpg; *.bmp; *.jpeg; *.gif";
            bool? result = dlg.ShowDialog();
            return (result, dlg.FileName);
        }
    }
}

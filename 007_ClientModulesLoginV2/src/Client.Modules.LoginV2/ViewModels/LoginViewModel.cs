using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using Client.Basic;
using Client.Common.Transition;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.LocalService;
using Prism.Interactivity.InteractionRequest;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// LoginViewModel
    /// </summary>
    public partial class LoginViewModel : ViewModelBase
    {
        #region Members

        /// <summary>
        /// These callbacks take a dynamic argument, so a payload that lacks a member the callback
        /// uses only fails at runtime, inside the callback.
        /// </summary>
        private System.Action<dynamic> ShowMessageInfoAction;
        private System.Action<dynamic> ShowEnsureMessageInfo;
        private System.Action<dynamic> ConfirmMessageInfoAction;
        private System.Action<dynamic> CloseFirstMemoryAction;
        private System.Action<dynamic> ToFailedLoginAction;
        private System.Action<dynamic> UpdateTranslateStatusAction;
        private System.Action<dynamic> UpdateTranslateFileTypeAction;
        private System.Action<dynamic> UpdateTranslatePercentAction;
        private System.Action<dynamic> UpdateTranslateFileNameAction;
        private System.Action<dynamic> ShowSettingAction;
        private System.Action<dynamic> ShowSetLangAction;
        private System.Action<dynamic> SetThemeAction;
        private System.Action<dynamic> SetThemeColorAction;
        private System.Action<dynamic> SetEnableAniAction;
        private System.Action<dynamic> ShowModifyPasswordAction;
        private System.Action<dynamic> ShowChatAddressAction;
        private System.Action<dynamic> UpdateFlagsAction;
        private System.Action<dynamic> ShowMemoriesAndFilesAction;
        private System.Action<dynamic> ShowAddMemoryAction;
        private System.Action<dynamic> ShowAboutTELBEZOAction;
        private System.Action<dynamic> ShowLocalEvents;
        private Action<dynamic> ShowTipsInfoAction;
        /// <summary>
        /// Each view model instance creates its own LocalClientService when it is constructed.
        /// </summary>
        public Client.Service.WcfService.LocalClientService LocalClientService = new Client.Service.WcfService.LocalClientService();
        /// <summary>
        /// Starts empty rather than null, so string operations on it work before a user name is
        /// stored.
        /// </summary>
        private string LastUserName = "";
        private bool ReConnected;
        private ICommand _endCommand;
        private ICommand _LeftEndCommand;
        private ICommand _RightEndCommand;
        private ICommand _DeleteLocalRecordCommand;
        /// <summary>
        /// The left and end commands start enabled and the right command starts disabled, until
        /// other code changes these flags.
        /// </summary>
        public bool canLeftEndCommand = true;
        public bool canEndCommand = true;
        public bool canRightEndCommand = false;
        public bool IsLogin = false;
        private bool _IsAddFirstMemory = true;
        private bool _isToggleMenu = false;
        private bool _isCorner = false;
        private bool _IsShowGuide = false;
        private bool _IsMenuDragStart = false;
        private bool _IsMenuDragging = false;
        private bool _IsMenuDragged = false;
        private bool _IsOverOnMenu = false;
        public bool IsEnableOverMenu = true;

        private bool _IsShowMenu = false;

        private bool _IsExpandLeft = false;

        private bool _IsExpandRight = false;
        private bool _showMenuOuter = false;

        /// <summary>
        /// The grid models start as UINoneModel instances instead of null, so reading any of them
        /// before it is replaced yields an object.
        /// </summary>
        private UIModel _RightGridModel = new UINoneModel();

        private UIModel _LeftGridModel = new UINoneModel();

        private UIModel _TopGridModel = new UINoneModel();

        private UIModel _UITransModel = new UINoneModel();

        private UIModel _LoginInputModel = new UINoneModel();

        private ObservableCollection<DemoModel> _FileDemoModels;
        private ObservableCollection<UIModel> _logoUIModels;

        private UIModel _StartLogoModel;

        private UIModel _NotifyModel;

        private RotateDirection _Direction;

        private bool _ShowFirstMemory;

        private bool _ToPreLogin;

        private bool _IsStartLogoEnd;

        private bool _IsNotConnecting;

        private bool _IsClientConnecting = false;

        private bool _IsNormalAniStart = false;

        private bool _IsNormalStartShow = false;

        private UserInfoVModel userInfoVModel;

        private bool _ShowSplitTranslatedInfo;

        //为拆分翻译显示的文件名
        private string _SplitTranslatedFileName;

        private UserConfigVModel userConfig;

        private string _backImagePath;

        private string _LoginLogo;

        private string _MainLogo;

        private string _NotifyName;

        private ObservableCollection<MenuInfoVModel> _mainmenus;

        private ObservableCollection<MenuInfoVModel> _menus;

        private bool _OpenCapsLock = false;

        private bool _isHasFile = false;

        private bool _isExpandLang = false;

        #region 拆分翻译相关

        private UIModel _SplitFileModel = new UINoneModel();

        private bool _isSplit;

        private double _batchpercent;

        private int _batchindex;

        private LocalTransModel _CurrentBatchFile;

        private ObservableCollection<LocalTransModel> _CurrentBatchFiles;

        private UIModel _MenuModel = new UINoneModel();

        #endregion 拆分翻译相关

        private ObservableCollection<MenuInfoVModel> _NotifyMenus;

        private CountryRegion _CountryRegion;

        private bool _IsUpdateConnecting = true;

        private ObservableCollection<FlagInfoVModel> _FlagLists;

        private FlagInfoVModel _leftFlag;

        private FlagInfoVModel _rightFlag;

        /// <summary>
        /// Captured once from the constructing thread's culture, so later culture changes on that
        /// thread don't update this field.
        /// </summary>
        private string _CulName = Thread.CurrentThread.CurrentCulture.Name;

        private bool isAutoLogin = false;

        private ObservableCollection<LocalEventModel> loginusers;

        private bool IsLoginFailed;

        private bool islogining;

        #endregion Members

        #region Constructor

        #region Constructor

        /// <summary>
        /// Builds the view model in a fixed order: variables, then commands, then event
        /// aggregation, then interaction requests.
        /// </summary>
        public LoginViewModel()
        {
            InitVars();

            InitCommand();
            InitEventAggs();
            // InitRequest runs last, so the interaction requests it creates are only assigned
            // after InitVars, InitCommand and InitEventAggs have run.
            InitRequest();
        }

        #endregion Constructor

        #region 初始化相关

        /// <summary>
        /// 初始化RequestModel
        /// </summary>
        private void InitRequest()
        {
            // Each request is its own Prism InteractionRequest, so a view listening to one of them
            // isn't notified when another one is raised.
            TestRequest = new InteractionRequest<ICallBackNotification>();
            CallFirstMemoryRequest = new InteractionRequest<ICallBackNotification>();
            CallSelectLangRequest = new InteractionRequest<ICallBackNotification>();
            CallSettingRequest = new InteractionRequest<ICallBackNotification>();
            CallModifyPasswordRequest = new InteractionRequest<ICallBackNotification>();
            CallAboutTELBEZORequest = new InteractionRequest<ICallBackNotification>();
            CallChatAddressPasswordRequest = new InteractionRequest<ICallBackNotification>();
            CallMemoriesAndFilesRequest = new InteractionRequest<ICallBackNotification>();
            CallThemeColorSettingsRequest = new InteractionRequest<ICallBackNotification>();
            CallSelectTransTypeRequest = new InteractionRequest<ICallBackNotification>();
        }

        #endregion 初始化相关

        #endregion Constructor
    }
}

/*
 * Login view model state and the local-data startup that fills it. LoadedAction runs InitLocalData
 * on a worker thread, which opens the local store, merges rows from another .dbl file and deletes
 * the extras, then restores the most recent login's settings. The remembered flag it returns gates
 * CheckAutoLogin, which either fires LoginCommand or lists past users. SetLoginData records each
 * login name in the same "loginuserlist" table that InitInputUsers reads. Most properties only
 * raise change notifications, but several getters recompute their value from other properties on
 * each read.
 */
namespace Client.Modules.LoginV2.ViewModels
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using Client.Basic;
    using Client.Common;
    using Client.Common.Base;
    using Client.Common.Transition;
    using Client.Common.ViewModel;
    using Client.Controls;
    using Client.Controls.Base;
    using Client.EntityModels.Login;
    using Client.MapModels;
    using Client.Modules.LoginV2.Views;
    using Client.Service;
    using Client.Service.LocalService;
    using global::Microsoft.Win32;
    using Lib.Log;
    using Newtonsoft.Json;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Interactivity.InteractionRequest;
    using STSdb4.WaterfallTree;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using StaticService = Client.Service.StaticService;

    public partial class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// The setter raises IsShowGuide even when the value is unchanged, as do the other setters
        /// whose raise sits outside the if.
        /// </summary>
        public bool IsShowGuide { get { return _IsShowGuide; } set { if (_IsShowGuide != value) { _IsShowGuide = value; } RaisePropertyChanged("IsShowGuide"); } }
        public bool IsMenuDragStart { get { return _IsMenuDragStart; } set { if (_IsMenuDragStart != value) { _IsMenuDragStart = value; } RaisePropertyChanged("IsMenuDragStart"); } }
        /// <summary>
        /// Only a real change notifies, and it also refreshes IsShowMenu because that getter reads
        /// this flag.
        /// </summary>
        public bool IsMenuDragging { get { return _IsMenuDragging; } set { if (_IsMenuDragging != value) { _IsMenuDragging = value; RaisePropertyChanged("IsMenuDragging"); RaisePropertyChanged("IsShowMenu"); } } }
        public bool IsMenuDragged { get { return _IsMenuDragged; } set { if (_IsMenuDragged != value) { _IsMenuDragged = value; } RaisePropertyChanged("IsMenuDragged"); } }

        /// <summary>
        /// Leaving the menu (false) also clears IsMenuDragging, so a drag cannot outlive the hover.
        /// </summary>
        public bool IsOverOnMenu
        {
            get => _IsOverOnMenu;
            set
            {
                if (_IsOverOnMenu != value)
                {
                    _IsOverOnMenu = value;
                    if (!value)
                        IsMenuDragging = false;
                    Console.WriteLine("IsOverOnMenu->" + value);
                    RaisePropertyChanged("IsOverOnMenu");
                    RaisePropertyChanged("IsShowMenu");
                }
            }
        }
        /// <summary>
        /// With IsEnableOverMenu set, the getter recomputes the value as over-menu and not dragging
        /// and caches it in _IsShowMenu. It also clears both expand flags unless the pointer is
        /// over the menu while dragging, which raises their notifications from inside a read.
        /// Otherwise the stored value is returned.
        /// </summary>
        public bool IsShowMenu { get { if (IsEnableOverMenu) { if (!IsOverOnMenu || !IsMenuDragging) { IsExpandRight = false; IsExpandLeft = false; } { return _IsShowMenu = IsOverOnMenu && !IsMenuDragging; } } else return _IsShowMenu; } set { if (_IsShowMenu != value) { _IsShowMenu = value; } RaisePropertyChanged("IsShowMenu"); } }
        /// <summary>
        /// Both expand setters also raise IsExpandLang, whose getter is derived from them.
        /// </summary>
        public bool IsExpandLeft { get { return _IsExpandLeft; } set { if (_IsExpandLeft != value) { _IsExpandLeft = value; } RaisePropertyChanged("IsExpandLeft"); RaisePropertyChanged("IsExpandLang"); } }
        public bool IsExpandRight { get { return _IsExpandRight; } set { if (_IsExpandRight != value) { _IsExpandRight = value; } RaisePropertyChanged("IsExpandRight"); RaisePropertyChanged("IsExpandLang"); } }
        public bool ShowMenuOuter { get { return _showMenuOuter; } set { if (_showMenuOuter != value) { _showMenuOuter = value; } RaisePropertyChanged("ShowMenuOuter"); } }
        public bool ToPreLogin { get { return _ToPreLogin; } set { if (_ToPreLogin != value) { _ToPreLogin = value; } RaisePropertyChanged("ToPreLogin"); } }
        public bool IsStartLogoEnd { get { return _IsStartLogoEnd; } set { if (_IsStartLogoEnd != value) { _IsStartLogoEnd = value; } RaisePropertyChanged("IsStartLogoEnd"); } }
        public bool IsHasFile { get { return _isHasFile; } set { if (_isHasFile != value) { _isHasFile = value; } RaisePropertyChanged("IsHasFile"); } }
        /// <summary>
        /// The getter always recomputes from IsExpandLeft or IsExpandRight, so a value set here
        /// lasts only until the next read.
        /// </summary>
        public bool IsExpandLang { get { return _isExpandLang = IsExpandLeft || IsExpandRight; } set { if (_isExpandLang != value) { _isExpandLang = value; RaisePropertyChanged("IsExpandLang"); } } }
        public ObservableCollection<DemoModel> FileDemoModels { get { return _FileDemoModels; } set { _FileDemoModels = value; RaisePropertyChanged("FileDemoModels"); } }
        public ObservableCollection<UIModel> LogoUIModels { get { return _logoUIModels; } set { _logoUIModels = value; RaisePropertyChanged("LogoUIModels"); } }
        public UIModel RightGridModel { get { return _RightGridModel; } set { _RightGridModel = value; RaisePropertyChanged("RightGridModel"); } }
        public UIModel LeftGridModel { get { return _LeftGridModel; } set { _LeftGridModel = value; RaisePropertyChanged("LeftGridModel"); } }
        public UIModel TopGridModel { get { return _TopGridModel; } set { _TopGridModel = value; RaisePropertyChanged("TopGridModel"); } }
        public UIModel UITransModel { get { return _UITransModel; } set { _UITransModel = value; RaisePropertyChanged("UITransModel"); } }
        public UIModel LoginInputModel { get { return _LoginInputModel; } set { _LoginInputModel = value; RaisePropertyChanged("LoginInputModel"); } }
        public string CulName { get { return _CulName; } set { _CulName = value; RaisePropertyChanged("CulName"); } }
        public UIModel SplitFileModel { get { return _SplitFileModel; } set { _SplitFileModel = value; RaisePropertyChanged("SplitFileModel"); } }
        public UIModel MenuModel { get { return _MenuModel; } set { _MenuModel = value; RaisePropertyChanged("MenuModel"); } }
        public UIModel StartLogoModel { get { return _StartLogoModel; } set { _StartLogoModel = value; RaisePropertyChanged("StartLogoModel"); } }
        public UIModel NotifyModel { get { return _NotifyModel; } set { _NotifyModel = value; RaisePropertyChanged("NotifyModel"); } }
        public RotateDirection Direction { get { return _Direction; } set { _Direction = value; RaisePropertyChanged("Direction"); } }
        public bool ShowFirstMemory
        {
            get { return _ShowFirstMemory; }
            set
            {
                SetProperty(ref _ShowFirstMemory, value, "ShowFirstMemory");
            }
        }

        private bool hasRemenbered;
        /// <summary>
        /// True unless both the update and the client connections are in progress; the two setters
        /// below re-raise this property.
        /// </summary>
        public bool IsNotConnecting { get { return _IsNotConnecting = !IsUpdateConnecting || !IsClientConnecting; } set { _IsNotConnecting = value; RaisePropertyChanged("IsNotConnecting"); } }

        public bool IsUpdateConnecting { get { return _IsUpdateConnecting; } set { _IsUpdateConnecting = value; RaisePropertyChanged("IsUpdateConnecting"); RaisePropertyChanged("IsNotConnecting"); } }
        public bool IsClientConnecting { get { return _IsClientConnecting; } set { _IsClientConnecting = value; RaisePropertyChanged("IsClientConnecting"); RaisePropertyChanged("IsNotConnecting"); } }
        public bool IsNormalAniStart { get { return _IsNormalAniStart; } set { _IsNormalAniStart = value; RaisePropertyChanged("IsNormalAniStart"); } }
        public bool IsNormalStartShow { get { return _IsNormalStartShow; } set { _IsNormalStartShow = value; RaisePropertyChanged("IsNormalStartShow"); } }
        public UserInfoVModel UserInfo { get { return userInfoVModel; } set { userInfoVModel = value; RaisePropertyChanged("UserInfo"); } }
        public bool ShowSplitTranslatedInfo { get { return _ShowSplitTranslatedInfo; } set { _ShowSplitTranslatedInfo = value; RaisePropertyChanged("ShowSplitTranslatedInfo"); } }
        public string SplitTranslatedFileName { get { return _SplitTranslatedFileName; } set { _SplitTranslatedFileName = value; RaisePropertyChanged("SplitTranslatedFileName"); } }
        public UserConfigVModel UserConfig { get { return userConfig; } set { userConfig = value; RaisePropertyChanged("UserConfig"); } }
        public string BackImagePath { get { return _backImagePath; } set { _backImagePath = value; RaisePropertyChanged("BackImagePath"); } }
        public string LoginLogo { get { return _LoginLogo; } set { _LoginLogo = value; RaisePropertyChanged("LoginLogo"); } }
        public string MainLogo { get { return _MainLogo; } set { _MainLogo = value; RaisePropertyChanged("MainLogo"); } }
        public string NotifyName { get { return _NotifyName; } set { _NotifyName = value; RaisePropertyChanged("NotifyName"); } }
        /// <summary>
        /// Each read builds a new collection from Menus without the "mymemory" and "historyfile"
        /// tags; the setter's value is not what the getter returns.
        /// </summary>
        public ObservableCollection<MenuInfoVModel> MainMenus { get => new ObservableCollection<MenuInfoVModel>(Menus.Where(T => T.Tag.ToString() != "mymemory" && T.Tag.ToString() != "historyfile").ToList()); set { _mainmenus = value; RaisePropertyChanged("MainMenus"); } }
        public ObservableCollection<MenuInfoVModel> Menus { get => _menus; set { _menus = value; RaisePropertyChanged("Menus"); } }

        public bool OpenCapsLock { get { return _OpenCapsLock; } set { _OpenCapsLock = value; RaisePropertyChanged("OpenCapsLock"); } }
        /// <summary>
        /// The setter stores true only while a translation is running and the cached
        /// batch-translate flag is on; any other case stores false, even when true is assigned.
        /// </summary>
        public bool IsSplit
        {
            get =>  _isSplit;   
            set
            { 
                if(IsTranslating && value && StaticService.CacheService.Current.IsBatchTranslate)
                {
                     _isSplit = true;
                }
                else
                {
                     _isSplit = false;
                }
                RaisePropertyChanged("IsSplit");
            }
        }

        public double BatchPercent { get { return _batchpercent; } set { _batchpercent = value; RaisePropertyChanged("BatchPercent"); } }
        public int BatchIndex { get { return _batchindex; } set { _batchindex = value; RaisePropertyChanged("BatchIndex"); } }
        public LocalTransModel CurrentBatchFile { get { return _CurrentBatchFile; } set { _CurrentBatchFile = value; RaisePropertyChanged("CurrentBatchFile"); } }

        public ObservableCollection<LocalTransModel> CurrentBatchFiles { get { return _CurrentBatchFiles; } set { _CurrentBatchFiles = value; RaisePropertyChanged("CurrentBatchFiles"); } }
        public ObservableCollection<MenuInfoVModel> NotifyMenus { get { return _NotifyMenus; } set { _NotifyMenus = value; RaisePropertyChanged("NotifyMenus"); } }
        public bool IsFirstMemoryShow { get; set; }

        public CountryRegion CountryRegion { get => _CountryRegion; set { _CountryRegion = value; RaisePropertyChanged("CountryRegion"); } }
        public ObservableCollection<FlagInfoVModel> FlagLists { get => _FlagLists; set { _FlagLists = value; RaisePropertyChanged("FlagLists"); } }
        /// <summary>
        /// In the offline version the stored flag is returned. Otherwise each read re-selects the
        /// first flag marked as source language and caches it; RightFlag does the same for the
        /// target.
        /// </summary>
        public FlagInfoVModel LeftFlag { get => StaticService.CacheService.Current.IsOffVersion ? _leftFlag : _leftFlag = FlagLists.FirstOrDefault(T => T.IsSourceLang); set { _leftFlag = value; RaisePropertyChanged("LeftFlag"); } }
        public FlagInfoVModel RightFlag { get => StaticService.CacheService.Current.IsOffVersion ? _rightFlag : _rightFlag = FlagLists.FirstOrDefault(T => T.IsTargetLang); set { _rightFlag = value; RaisePropertyChanged("RightFlag"); } }
        public bool IsAutoLogin { get => isAutoLogin; set { isAutoLogin = value; RaisePropertyChanged("IsAutoLogin"); } }
        public ObservableCollection<LocalEventModel> InputLoginUsers { get { return loginusers; } set { loginusers = value; RaisePropertyChanged("InputLoginUsers"); } }
        public InteractionRequest<ICallBackNotification> CallThemeColorSettingsRequest { get; set; }
        public InteractionRequest<ICallBackNotification> TestRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallFirstMemoryRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallSelectLangRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallSelectTransTypeRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallMemoryFileRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallSettingRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallModifyPasswordRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallChatAddressPasswordRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallMemoriesAndFilesRequest { get; set; }
        public InteractionRequest<ICallBackNotification> CallAboutTELBEZORequest { get; set; }

        /// <summary>
        /// async void, so the awaited InitLocalData can finish after the view is shown. The
        /// remembered flag it returns is stored for CheckAutoLogin. The guide flag is read from the
        /// cache afterwards because InitLocalData may have turned it off.
        /// </summary>
        public override async void LoadedAction()
        {
            base.LoadedAction();
            var (item1, item2) = await InitLocalData();
            hasRemenbered = item2;
            IsShowGuide = StaticService.CacheService.Current.IsShowGuide;
        }
        /// <summary>
        /// Exceptions from InitDomainModels are logged here, not rethrown.
        /// </summary>
        public async Task InitVersionDomains()
        {
            try
            {
                await InitDomainModels();
            }
            catch (Exception e)
            {
                Log.Error("InitVersionDomains->" + e.Message, e);
            }
        }
        async Task InitDomainModels()
        {
            var isDomainTypePro = StaticService.CacheService.Current.DomainType == "Pro";
        }
        /// <summary>
        /// Loads the current user's configuration by matching the key against the lower-cased user
        /// name, sets its DomainType and publishes it under "UpdateUserConfigrations" for a
        /// listener to persist.
        /// </summary>
        async Task UpdateDomainTypeLocal(string domaintypeversion, int id)
        {
            var userconfig = LocalClientService.GetUserConfiguration((x, y) => x == StaticService.CacheService.Current.User.UserName.ToLower());
            var userconfigentity = UserConfigurationMapper.MapVmodelToEntity(userconfig);
            userconfigentity.DomainType = domaintypeversion;

            MessageBase.NotifyObject("UpdateUserConfigrations", userconfigentity);
        }

        /// <summary>
        /// After a one-second delay, auto-login runs only if it is enabled for this user,
        /// credentials were remembered by InitLocalData, no failed login is flagged and the initial
        /// connection succeeded. With the connection but without the rest, the past-user list is
        /// loaded instead; without the connection nothing happens.
        /// </summary>
        public async void CheckAutoLogin()
        {
            IsAutoLogin = LocalClientService.GetIsAutoLogin(UserInfo.UserName);
            await Task.Delay(1000);

            if (IsAutoLogin && hasRemenbered && !IsLoginFailed && StaticService.CacheService.Current.IsInitConnected)
            {
                Log.Info("CheckAutoLogin!->LoginCommand!");
                LoginCommand.Execute(null);
            }
            else if (StaticService.CacheService.Current.IsInitConnected)
            {
                Log.Info("CheckAutoLogin!->InitInputUsers!");
                InitInputUsers();
            }
        }
        /// <summary>
        /// Reads every "loginuserlist" entry through FindDatasDesc with Time as the ordering key
        /// and replaces the bound collection.
        /// </summary>
        void InitInputUsers()
        {
            var userslistlist = LocalClientService.FindDatasDesc<long, LocalEventModel, string>("loginuserlist", null, x => x.Time);
            InputLoginUsers = new ObservableCollection<LocalEventModel>(userslistlist.ToList());
        }
        /// <summary>
        /// Runs on a worker thread, so the caller must await it to know the entry was written.
        /// </summary>
        private Task SetLoginData(string username)
        {
            return Task.Run(() =>
            {
                LocalEventModel data = new LocalEventModel
                {
                    Info = username
                };
                // A new key comes from the row count: if no row has a key equal to the count, it
                // starts at 1, else count+1. Example: keys 1, 2, 3 give count 3, key 3 exists, so
                // Index is 4; an empty table gives count 0, no key 0, so Index is 1.
                var count = LocalClientService.DataCount<long, LocalEventModel>("loginuserlist");
                if (LocalClientService.FindData<long, LocalEventModel>("loginuserlist", (i, e) => i.ToString() == count.ToString()) == null)
                {
                    data.Index = 1;
                }
                else
                {
                    data.Index = count + 1;
                }
                // An existing entry with the same name, compared case-insensitively, supplies its
                // own key below so the name is not appended again; only the time changes.
                var ldata = LocalClientService.FindData<long, LocalEventModel>("loginuserlist", (i, e) => e.Info.ToLower() == data.Info.ToLower());
                var tnow = LocalClientService.GetNetDateTime();
                data.Time = tnow;

                if (ldata != null) data.Index = ldata.Index;
                LocalClientService.AddData("loginuserlist", data.Index, data);
            });
        }
        /// <summary>
        /// Builds the tray text as "&lt;version name&gt; : &lt;state&gt;". Custom builds swap the
        /// first and second ReplaceStrs placeholders for the custom short and full names when those
        /// are set.
        /// </summary>
        void InitNotifyName()
        {
            var domainType = GetDisplayVersionName(StaticService.CacheService.Current.DomainType);
            if (StaticService.CacheService.Current.IsCustom)
            {
                if (!string.IsNullOrEmpty(StaticService.CacheService.Current.CustomNameShort))
                {
                    domainType = domainType.Replace(LanguageManager.Lang.ReplaceStrs.First(),
                        StaticService.CacheService.Current.CustomNameShort);
                }

                if (!string.IsNullOrEmpty(StaticService.CacheService.Current.CustomName))
                {
                    domainType = domainType.Replace(LanguageManager.Lang.ReplaceStrs.Skip(1).First(),
                        StaticService.CacheService.Current.CustomName);
                }
            }


            // Any view process other than DownLoading shows the not-logged-in text; only
            // DownLoading shows the user name, or " :  Null" when no user is cached.
            if (StaticService.CacheService.Current.ViewProcess != StaticService.CurrentViewProcess.DownLoading)
            {
                NotifyName = domainType + " : " + LanguageManager.Lang.StringLogin_Unlogin;
                return;
            }

            if (StaticService.CacheService.Current.User == null)
            {
                NotifyName = domainType + " :  Null";
                return;
            }

            NotifyName = domainType + " : " + StaticService.CacheService.Current.User.UserName;
        }
        /// <summary>
        /// Does nothing unless the directory of the current database exists.
        /// </summary>
        void CheckUpdateLocalDB()
        {
            if (System.IO.Directory.Exists(Path.GetDirectoryName(STSHelper.DataBase)))
            {
                var dirInfo = new DirectoryInfo(Path.GetDirectoryName(STSHelper.DataBase));
                if (dirInfo.GetFiles().Any(f => f.Extension.ToLower() == ".dbl"))
                {
                    // Picks the .dbl file with the earliest last-write time (OrderBy is ascending,
                    // then First).
                    var lastTimeFile = dirInfo.GetFiles().Where(f => f.Extension.ToLower() == ".dbl").ToList().OrderBy(t => t.LastWriteTime).First();

                    if (STSHelper.DataBase != lastTimeFile.FullName)
                    {
                        var dbPath = STSHelper.DataBase;
                        // DataBase is switched to the other file only to read its open-file,
                        // dictionary and additional tables.
                        STSHelper.DataBase = lastTimeFile.FullName;
                        try
                        {
                            STSHelper.GetTableNames();
                            var openedFileRows = STSHelper.FindAllKeyValues<long, LocalEventModel>("Table_OpenTranslatedFiles", null).ToList();
                            var dicStrsRows = STSHelper.FindAllKeyValues<string, Dictionary<string, string>>("DicStrsTable");
                            var additionalRows = STSHelper.FindAllKeyValues<string, string>("AdditionalTable");
                            // The original path is restored before AddRows so the copied rows go
                            // into the current database, not back into the file they came from.
                            STSHelper.DataBase = dbPath;
                            if (openedFileRows != null && openedFileRows.Any())
                            {
                                STSHelper.AddRows("Table_OpenTranslatedFiles", openedFileRows);
                            }

                            if (additionalRows != null && additionalRows.Any())
                            {
                                STSHelper.AddRows("AdditionalTable", additionalRows);
                            }

                            if (dicStrsRows != null && dicStrsRows.Any())
                            {
                                HandleDicStrsTable(dicStrsRows);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed read also restores the path, so a broken old file never
                            // stays selected.
                            STSHelper.DataBase = dbPath;
                            Log.Error(e.Message, e);
                        }
                    }
                }
                try
                {
                    // Every .dbl file except the current database is then deleted, including the
                    // one just merged; a delete error is logged and stops the remaining deletes.
                    var otherdbs = dirInfo.GetFiles().Where(f =>
                            f.Extension.ToLower() == ".dbl" && f.FullName != STSHelper.DataBase)
                        .ToList();
                    if (otherdbs != null && otherdbs.Any())
                    {
                        otherdbs.ToList().ForEach(x => { x.Delete(); });
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e.Message, e);
                }

                return;
            }

            
        }
        /// <summary>
        /// Adds all dictionary rows to "DicStrsTable" in the database selected when it is called.
        /// </summary>
        private static void HandleDicStrsTable(IEnumerable<KeyValuePair<string, Dictionary<string, string>>> keyValuePairs)
        {
            STSHelper.AddRows("DicStrsTable", keyValuePairs);
        }
        /// <summary>
        /// The notify name is set on the calling thread. Everything else runs in Task.Run and
        /// returns (local database init result, credentials remembered).
        /// </summary>
        private Task<(bool, bool)> InitLocalData()
        {
            Log.Info("IsOffVersion->" + StaticService.CacheService.Current.IsOffVersion);
            var projectName = StaticService.CacheService.Current.ProjectName;
            // Local flag that shadows the hasRemenbered field; LoadedAction copies the returned
            // value into the field.
            var hasRemenbered = false;

            InitNotifyName();
            return Task.Run(() =>
            {
                var isplog = false;
                try
                {
                    // An STSDBException from opening or merging clears the store for this domain
                    // path and leaves isplog false. Other exception types are not caught and fault
                    // the task, which LoadedAction then rethrows.
                    isplog = LocalClientService.InitLocalDataBase();
                    CheckUpdateLocalDB();
                }
                catch (STSDBException e)
                {
                    Log.Info("STSDBException-> ClearSTSDB!");
                    STSHelper.ClearSTSDB(StaticService.CacheService.Current.DomainPathUnique);
                }

                // Looks up the configuration marked as the most recent login.
                var lastLoginUser = LocalClientService.GetUserConfiguration((y, k) => k.RecentLogin);

                if (lastLoginUser != null)
                {
                    // When InitLocalDataBase returned false, a known last user turns the guide off
                    // in the cache.
                    if (!isplog)
                        StaticService.CacheService.Current.IsShowGuide = false;
                    if (lastLoginUser.IsRemenbered)
                    {
                        // Credentials are restored only for a user who chose to be remembered;
                        // SetUserData's result decides whether auto-login may follow.
                        hasRemenbered = SetUserData(lastLoginUser);
                    }
                    CheckExtendInfo(lastLoginUser);
                    // Extend info is saved back after CheckExtendInfo; the adorner and
                    // translate-mode values it reads are not changed in lastLoginUser.
                    LocalClientService.SaveExtend(UserConfigurationMapper.MapVmodelToEntity(lastLoginUser), true);
                }
                if (!hasRemenbered)
                {
                    // Runs when there was no recent user, the user was not remembered, or
                    // SetUserData returned false.
                    NoRemenberedUser();
                }
                SetLoginBackImagePath();
                return (isplog, hasRemenbered);
            });
        }


        /// <summary>
        /// Looks up a LangUnit property by name through reflection and reads it from the current
        /// language. Example: "Pro" looks for StringLabel_ProVersion. An unmatched type falls back
        /// to the normal-version label.
        /// </summary>
        string GetDisplayVersionName(string domainType)
        {
            if (typeof(LangUnit).GetProperties().FirstOrDefault(T0 => T0.Name == "StringLabel_" + domainType + "Version") != null)
                return typeof(LangUnit).GetProperties().FirstOrDefault(T0 => T0.Name == "StringLabel_" + domainType + "Version")
                    .GetValue(LanguageManager.Lang)
                    .ToString();
            return LanguageManager.Lang.StringLabel_NormalVersion;
        }
        /// <summary>
        /// Each extend value is read with an error flag. A bad IsShowAdorner turns the adorner off.
        /// A bad TranslateMode is saved back as Online through SaveTranslateMode instead of being
        /// set in the cache here.
        /// </summary>
        void CheckExtendInfo(UserConfigurationVModel lastLoginUser)
        {
            bool isshow = CheckExtend<bool>(lastLoginUser.ExtendInfo, "IsShowAdorner", out var isError);
            if (isError)
            {
                StaticService.CacheService.Current.ShowAdorner = false;
            }
            else
            {
                StaticService.CacheService.Current.ShowAdorner = isshow;
            }

            var tmode = CheckExtend<StaticService.TranslateMode>(lastLoginUser.ExtendInfo, "TranslateMode", out var isError1);
            if (isError1)
            {
                LocalClientService.SaveTranslateMode(lastLoginUser, StaticService.TranslateMode.Online);
            }
            else
            {
                StaticService.CacheService.Current.TranslateMode = tmode;
            }
        }
    }
}

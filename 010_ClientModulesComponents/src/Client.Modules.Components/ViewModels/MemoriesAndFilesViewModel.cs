/*
 * Backs a window that lists the user's memory libraries and history file libraries, shows the
 * sentence pairs of the selected library, and lets the user edit, delete, export or import them
 * through ClientManager service calls. The constructor only sets the title and builds commands.
 * The real loading happens in LoadedAction, which the SetMemoriesAndFilesLoaded message can also
 * re-run, and which must set page sizes, the detail model and FileTypeModels before the menu
 * loaders read them. The current selection is shared through CacheService.Current.MemoryLib and
 * CacheService.Current.FileLib: the menu loaders and the detail loaders MemoryCommonAction and
 * FileCommonAction write them, while paging, export, import and add-to-memory commands read them.
 * Other parts of the client reach this view model through named messages registered in InitAggs,
 * and it answers with MessageBase notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.Extessions;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Controls.Controls;
using Client.Controls.Models;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Modules.Components.ItemsProvider;
using Client.Service;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// Besides the ViewModelBase bindings, implements Prism's IInteractionRequestAware, so a popup
    /// window hosting this view model can hand it the notification that opened it and a
    /// FinishInteraction delegate for closing it.
    /// </summary>
    public class MemoriesAndFilesViewModel: ViewModelBase,IInteractionRequestAware
    {
        /// <summary>
        /// Held as ICallBackNotification, so the Notification setter casts; a notification object
        /// that does not implement that interface makes the cast throw InvalidCastException.
        /// </summary>
        ICallBackNotification _notification;
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        public INotification Notification
        {
            get => _notification;
            set { SetProperty(ref _notification, (ICallBackNotification)value, "Notification"); }
        }

        /// <summary>
        /// Domain-type choices, filled by InitDomainModels when the cached DomainType is "Pro";
        /// each entry carries its own ActionCommand that switches the active domain type.
        /// </summary>
        ObservableCollection<MenuInfoVModel> _domainModels2;

        public ObservableCollection<MenuInfoVModel> DomainModels2
        {
            get => _domainModels2;
            set { _domainModels2 = value;RaisePropertyChanged("DomainModels2"); }
        }

        /// <summary>
        /// Currently chosen entry of DomainModels2; its first value comes from the locally stored
        /// CurrentProVersion setting, and each entry's command compares against it to ignore a
        /// repeated click.
        /// </summary>
        MenuInfoVModel _domainCBModel2;

        public MenuInfoVModel DomainCBModel2
        {
            get => _domainCBModel2;
            set { _domainCBModel2 = value;RaisePropertyChanged("DomainCBModel2"); }
        }

        /// <summary>
        /// Per-instance helper for local work: user configuration, flags, file types, stored
        /// settings, dialogs, opening paths and recording local export events.
        /// </summary>
        public LocalClientService LocalClientService = new LocalClientService();
        string _LoginLogo;
        string _CountryRegion= "China";

        public string LoginLogo
        {
            get => _LoginLogo;
            set
            {
                _LoginLogo = value;
                RaisePropertyChanged("LoginLogo");
            }
        }

        public string CountryRegion
        {
            get => _CountryRegion;
            set
            {
                _CountryRegion = value;
                RaisePropertyChanged("CountryRegion");
            }
        }

        /// <summary>
        /// Shown as the due date formatted yyyy-MM-dd followed by the localized due label, or an
        /// empty string when the service returns no due date; refreshed on load, on a language
        /// change and when MemoryCBModel changes.
        /// </summary>
        string _dueDate;

        public string DueDate
        {
            get => _dueDate;
            set { _dueDate = value;RaisePropertyChanged("DueDate"); }
        }
        string _memoryTitle;

        public string MemoryTitle
        {
            get => _memoryTitle;
            set
            {
                _memoryTitle = value;
                RaisePropertyChanged("MemoryTitle");
            }
        }

        string _fileTitle;

        public string FileTitle
        {
            get => _fileTitle;
            set
            {
                _fileTitle = value;
                RaisePropertyChanged("FileTitle");
            }
        }

        /// <summary>
        /// Paging state of the memory item list. Index is one-based for the UI and is turned into a
        /// zero-based pageIndex by MemoryCommonAction; LoadedAction replaces this object with one
        /// whose page size is 10.
        /// </summary>
        private PageInfoVModel _memoryItemsPage = new PageInfoVModel();

        public PageInfoVModel MemoryItemsPage
        {
            get => _memoryItemsPage;
            set
            {
                _memoryItemsPage = value;
                RaisePropertyChanged("MemoryItemsPage");
            }
        }
        /// <summary>
        /// Defaults to one day after construction time, the same value the All date type resets it
        /// to.
        /// </summary>
        private DateTime? _MemoryItemDateTo = DateTime.Now.AddDays(1);

        public DateTime? MemoryItemDateTo
        {
            get => _MemoryItemDateTo;
            set
            {
                _MemoryItemDateTo = value;
                RaisePropertyChanged("MemoryItemDateTo");
            }
        }

        ObservableCollection<MFModel> _MainListsFile;

        public ObservableCollection<MFModel> MainListsFile
        {
            get => _MainListsFile;
            // The two name properties are raised here too, because their getters read the cached
            // file library, which changes together with the file list.
            set
            {
                _MainListsFile = value;
                RaisePropertyChanged("MainListsFile");
                RaisePropertyChanged("FileItemSourceName");
                RaisePropertyChanged("FileItemTargetName");
            }
        }

        /// <summary>
        /// Unfiltered copy taken by FileCommonAction; HandleSearchFileItems filters from this copy,
        /// so a new search text replaces the previous result instead of narrowing it.
        /// </summary>
        public List<MFModel> MainListsFileClone { get; set; } //克隆后的文件句对



        /// <summary>
        /// Virtualized view of the file items shown in the grid. It is rebuilt with a new
        /// FileItemsProvider whenever FileCommonAction, HandleSearchFileItems or GetFileMenus
        /// replaces the underlying list.
        /// </summary>
        private AsyncVirtualizingCollection<MFModel> _fileItems;

        public AsyncVirtualizingCollection<MFModel> FileItems
        {
            get => _fileItems;
            set
            {
                _fileItems = value;
                RaisePropertyChanged("FileItems");
            }
        }

        private DateTime? _MemoryItemDateFrom = DateTime.Now;

        public DateTime? MemoryItemDateFrom
        {
            get => _MemoryItemDateFrom;
            set
            {
                _MemoryItemDateFrom = value;
                RaisePropertyChanged("MemoryItemDateFrom");
            }
        }

        string _memorySearchDateStr;

        public string MemorySearchDateStr
        {
            // Reading this property has side effects: based on MemoryDateType it rebuilds the
            // label and also overwrites MemoryItemDateFrom and MemoryItemDateTo, so each binding
            // refresh recomputes the range. A null MemoryDateType matches no branch and returns
            // the last stored text.
            get
            {
                if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.All)
                {
                    _memorySearchDateStr = LanguageManager.Lang.StringCode_All;
                    MemoryItemDateFrom = DateTime.Now;
                    MemoryItemDateTo = DateTime.Now.AddDays(1);
                }
                else if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Rencent7)
                {
                    _memorySearchDateStr = LanguageManager.Lang.StringCode_Recent7;
                    var st = DateTime.Now;
                    // Formatting with a literal midnight time and parsing the result back drops
                    // the time of day, so the range starts at 00:00:00 seven days ago. For
                    // example, at 15:30 on the tenth of a month, From becomes 00:00 on the third
                    // and To is the current moment.
                    MemoryItemDateFrom = DateTime.Parse(st.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                    MemoryItemDateTo = DateTime.Now;
                }
                else if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Custom)
                {
                    // Custom expects both dates to be set. From is moved to the start of its day
                    // and To to that day's last second, so choosing the same day for both gives a
                    // full range from 00:00:00 to 23:59:59.
                    MemoryItemDateFrom = DateTime.Parse(MemoryItemDateFrom.Value.ToString("yyyy-MM-dd 00:00:00"));
                    MemoryItemDateTo = DateTime.Parse(MemoryItemDateTo.Value.ToString("yyyy-MM-dd 23:59:59"));
                    _memorySearchDateStr = MemoryItemDateFrom.Value.ToString("yyyy-MM-dd") + " " +
                                           LanguageManager.Lang.StringCode_DateTo + " " +
                                           MemoryItemDateTo.Value.ToString("yyyy-MM-dd");
                }
                return _memorySearchDateStr;
            }
            set
            {
                _memorySearchDateStr = value;
                RaisePropertyChanged("MemorySearchDateStr");
            }
        }

        /// <summary>
        /// Same branching as the MemorySearchDateStr getter, but it assigns through the property
        /// setter so a change notification is raised; the UpdateLangMenus handler calls it so the
        /// localized All or recent-seven-days label follows a language switch.
        /// </summary>
        void UpdateMemorySearchDateStr()
        {
            if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.All)
            {
                MemorySearchDateStr = LanguageManager.Lang.StringCode_All;
                MemoryItemDateFrom = DateTime.Now;
                MemoryItemDateTo = DateTime.Now.AddDays(1);
            }
            else if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Rencent7)
            {
                MemorySearchDateStr = LanguageManager.Lang.StringCode_Recent7;
                var st = DateTime.Now;
                MemoryItemDateFrom = DateTime.Parse(st.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                MemoryItemDateTo = DateTime.Now;
            }
            else if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Custom)
            {
                MemoryItemDateFrom = DateTime.Parse(MemoryItemDateFrom.Value.ToString("yyyy-MM-dd 00:00:00"));
                MemoryItemDateTo = DateTime.Parse(MemoryItemDateTo.Value.ToString("yyyy-MM-dd 23:59:59"));
                MemorySearchDateStr = MemoryItemDateFrom.Value.ToString("yyyy-MM-dd") + " " +
                       LanguageManager.Lang.StringCode_DateTo + " " +
                       MemoryItemDateTo.Value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Starts at All, matching AllDateChecked being true by default.
        /// </summary>
        MemoryDateType? _MemoryDateType = Modules.Components.ViewModels.MemoryDateType.All;

        public MemoryDateType? MemoryDateType
        {
            get => _MemoryDateType;
            // Raising MemorySearchDateStr makes bound views re-read its getter, and that read is
            // what recomputes the date range for the new type.
            set
            {
                _MemoryDateType = value;
                RaisePropertyChanged("MemoryDateType");
                RaisePropertyChanged("MemorySearchDateStr");
            }
        }

        private DoubleLangVModel _DoubleLangItem;

        public DoubleLangVModel DoubleLangItem
        {
            get => _DoubleLangItem;
            set
            {
                // Notifies only on a real change, so reselecting the same bilingual item raises
                // nothing.
                if (_DoubleLangItem != value)
                {
                    _DoubleLangItem = value;
                    RaisePropertyChanged("DoubleLangItem");
                }
            }
        }

        ObservableCollection<DoubleLangVModel> _DoubleLangItems;
        public ObservableCollection<DoubleLangVModel> DoubleLangItems
        {
            get
            {
                return _DoubleLangItems;
            }
            set
            {
                _DoubleLangItems = value;
                RaisePropertyChanged("DoubleLangItems");
            }
        }



        ObservableCollection<MenuInfoVModel> _LangLists;

        public ObservableCollection<MenuInfoVModel> LangLists
        {
            get => _LangLists;
            set { _LangLists = value; RaisePropertyChanged("LangLists"); }
        }

        ObservableCollection<MenuInfoVModel> _LangLists2;

        public ObservableCollection<MenuInfoVModel> LangLists2
        {
            get=> _LangLists2; 
            set { _LangLists2 = value; RaisePropertyChanged("LangLists2"); }
        }
        /// <summary>
        /// Its Tag carries the language code string. The first entry built by GetFlags has an empty
        /// code, which MemoryCommonAction turns into no source-language filter.
        /// </summary>
        MenuInfoVModel _SourceLangCBModel;

        public MenuInfoVModel SourceLangCBModel
        {
            get => _SourceLangCBModel;
            set { _SourceLangCBModel = value; RaisePropertyChanged("SourceLangCBModel"); }
        }

        /// <summary>
        /// Set true while an export runs and back to false after it ends, whether it succeeded,
        /// failed or was cancelled.
        /// </summary>
        bool _IsCanceExport;

        /// <summary>
        /// 是否取消文件导出
        /// </summary>
        public bool IsCancelExport
        {
            get => _IsCanceExport;
            set
            {
                _IsCanceExport = value;
                RaisePropertyChanged("IsCancelExport");
            }
        }

        /// <summary>
        /// The export command sets this back to false when an export ends through cancellation.
        /// </summary>
        bool _IsCanceling;

        /// <summary>
        /// 是否正在取消->调网络的那个
        /// </summary>
        public bool IsCanceling
        {
            get => _IsCanceling;
            set
            {
                _IsCanceling = value;
                RaisePropertyChanged("IsCanceling");
            }
        }


        bool _CheckAllFileItems;

        public bool CheckAllFileItems
        {
            get => _CheckAllFileItems;
            set
            {
                _CheckAllFileItems = value;
                RaisePropertyChanged("CheckAllFileItems");
            }
        }

        /// <summary>
        /// Cleared when the date popup closes with a non-custom date type selected.
        /// </summary>
        bool _ShowErrorDate;

        public bool ShowErrorDate
        {
            get => _ShowErrorDate;
            set
            {
                _ShowErrorDate = value;
                RaisePropertyChanged("ShowErrorDate");
            }
        }

        string _DoubleLangToolTip;

        public string DoubleLangToolTip
        {
            get => _DoubleLangToolTip;
            set
            {
                _DoubleLangToolTip = value;
                RaisePropertyChanged("DoubleLangToolTip");
            }
        }

        bool _isdoubleLang;

        public bool IsDoubleLang
        {
            get => _isdoubleLang;
            set
            {
                _isdoubleLang = value;
                RaisePropertyChanged("IsDoubleLang");
            }
        }

        bool _IsDateOpen;

        /// <summary>
        /// Acts only on a real change of the popup state. It first moves the radio buttons back to
        /// the active date type if the custom one was left checked without being confirmed. When
        /// closing, it then resets the dates shown in the popup for non-custom types. The change
        /// notification is raised last, so listeners see the adjusted values.
        /// </summary>
        public bool IsDateOpen
        {
            get => _IsDateOpen;
            set
            {
                if (_IsDateOpen != value)
                {
                    _IsDateOpen = value;
                    // Runs on both opening and closing. A custom choice that was clicked but not
                    // confirmed through EnsureCustomDateCommand leaves CustomDateChecked true
                    // while MemoryDateType is still Rencent7 or All.
                    if (MemoryDateType != Modules.Components.ViewModels.MemoryDateType.Custom && CustomDateChecked)
                    {
                        // Pulsing HideCustom true then false raises two notifications back to back
                        // before the matching radio button is checked again.
                        if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Rencent7)
                        {
                            //触发其他选中类型
                            HideCustom = true;
                            HideCustom = false;
                            Rencent7Checked = true;
                        }
                        else if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.All)
                        {
                            //触发其他选中类型
                            HideCustom = true;
                            HideCustom = false;
                            AllDateChecked = true;
                        }
                    }

                    // Only on closing, and only when the confirmed type is not Custom, the picker
                    // dates are replaced with a preset window ending now.
                    if (!value)
                    {
                        if (MemoryDateType != Modules.Components.ViewModels.MemoryDateType.Custom)
                        {
                            if (MemoryDateType == Modules.Components.ViewModels.MemoryDateType.Rencent7)
                            {
                                MemoryItemDateFrom = DateTime.Now.AddDays(-7);
                                MemoryItemDateTo = DateTime.Now;
                            }
                            else
                            {
                                // Reached for All and also for a null type; the picker then shows
                                // the last day, from 24 hours ago up to now.
                                MemoryItemDateFrom = DateTime.Now.AddDays(-1);
                                MemoryItemDateTo = DateTime.Now;
                            }
                            //设置一次
                            ShowErrorDate = false;

                            //恢复默认
                            CustomDateChecked = false;
                            // The same pulse as above, done after CustomDateChecked is cleared.
                            HideCustom = true;
                            HideCustom = false;
                        }
                    }

                    RaisePropertyChanged("IsDateOpen");
                }
            }
        }

        string _AddedMemoryName;

        public string AddedMemoryName
        {
            get => _AddedMemoryName;
            set
            {
                _AddedMemoryName = value;
                RaisePropertyChanged("AddedMemoryName");
            }
        }

        private MenuInfoVModel _memoryCBModel;

        /// <summary>
        /// On a real change, gets the remaining word count and due date by waiting on the task's
        /// Result, then refreshes RemainWordsCount and DueDate. The change notification is raised
        /// even when the same value is assigned again.
        /// </summary>
        public MenuInfoVModel MemoryCBModel
        {
            get => _memoryCBModel;
            set
            {
                if (_memoryCBModel != value)
                {
                    _memoryCBModel = value;
                    var userWord = ClientManager.Proxy.GetRemainWordsAsync().Result;
                    var count = userWord.RemainWords;
                    DueDate = userWord.DateDue == null ? "" : userWord.DateDue.Value.ToString("yyyy-MM-dd") + LanguageManager.Lang.StringLabel_Due;
                    RemainWordsCount = count.ToString();
                }
                RaisePropertyChanged("MemoryCBModel");
            }
        }

        /// <summary>
        /// Set true then false as a pulse in IsDateOpen; no code in this class leaves it true.
        /// </summary>
        bool _HideCustom;


        /// <summary>
        /// 隐藏custom控件，防止GDI崩溃
        /// </summary>
        public bool HideCustom
        {
            get => _HideCustom;
            set { _HideCustom = value; RaisePropertyChanged("HideCustom"); }
        }

        /// <summary>
        /// Defaults to true so the All radio button matches the default MemoryDateType.
        /// </summary>
        bool _AllDateChecked=true;

        public bool AllDateChecked
        {
            get => _AllDateChecked;
            set { _AllDateChecked = value; RaisePropertyChanged("AllDateChecked"); }
        }

        bool _Rencent7Checked;

        public bool Rencent7Checked
        {
            get => _Rencent7Checked;
            set { _Rencent7Checked = value; RaisePropertyChanged("Rencent7Checked"); }
        }

        bool _CustomDateChecked;

        public bool CustomDateChecked
        {
            get => _CustomDateChecked;
            set { _CustomDateChecked = value; RaisePropertyChanged("CustomDateChecked"); }
        }
        CBViewModel _SourceLangCBModels;

        public CBViewModel SourceLangCBModels
        {
            get => _SourceLangCBModels;
            set { _SourceLangCBModels = value; RaisePropertyChanged("SourceLangCBModels"); }
        }

        MenuInfoVModel _TargetLangCBModel;

        public MenuInfoVModel TargetLangCBModel
        {
            get => _TargetLangCBModel;
            set { _TargetLangCBModel = value; RaisePropertyChanged("TargetLangCBModel");}
        }

        CBViewModel _TargetLangCBModels;

        public CBViewModel TargetLangCBModels
        {
            get => _TargetLangCBModels;
            set { _TargetLangCBModels = value; RaisePropertyChanged("TargetLangCBModels"); }
        }

        string _MemoryItemsSearchText;

        /// <summary>
        /// 记忆库History标签页搜索框
        /// </summary>
        public string MemoryItemsSearchText
        {
            get => _MemoryItemsSearchText;
            set
            {
                _MemoryItemsSearchText = value;
                RaisePropertyChanged("MemoryItemsSearchText");
            }
        }

        /// <summary>
        /// One page of memory items, rebuilt by MemoryCommonAction. When no single item is passed,
        /// DeleteMemoryItemsCommand removes the rows with IsChecked true.
        /// </summary>
        ObservableCollection<MFModel> _MainLists;

        /// <summary>
        /// 记忆库详细列表
        /// </summary>
        public ObservableCollection<MFModel> MainListsMemory
        {
            get => _MainLists;
            set
            {
                _MainLists = value;
                RaisePropertyChanged("MainListsMemory");
            }
        }
        /// <summary>
        /// Three-state sort flags for the file library list: null means the column is not sorted,
        /// and true or false is passed to GetFileLibsAsync as the direction. QueryFileLibsCommand
        /// leaves at most one of the four non-null.
        /// </summary>
        bool? isFileNameAsc;

        public bool? IsFileNameAsc
        {
            get => isFileNameAsc;
            set
            {
                isFileNameAsc = value;
                RaisePropertyChanged("IsFileNameAsc");
            }
        }

        bool? isSrcLanguageAsc;

        public bool? IsSrcLanguageAsc
        {
            get => isSrcLanguageAsc;
            set
            {
                isSrcLanguageAsc = value;
                RaisePropertyChanged("IsSrcLanguageAsc");
            }
        }

        bool? isFileMenuCreateTimeAsc;

        public bool? IsFileMenuCreateTimeAsc
        {
            get => isFileMenuCreateTimeAsc;
            set
            {
                isFileMenuCreateTimeAsc = value;
                RaisePropertyChanged("IsFileMenuCreateTimeAsc");
            }
        }
        /// <summary>
        /// Sort flag for memory items by creation time, sent as isCreateTimeAsc;
        /// ResetSearchMemoryItemsConditionCommand clears it to null.
        /// </summary>
        bool? isCreateTimeAsc;

        public bool? IsMemoryItemCreateTimeAsc
        {
            get => isCreateTimeAsc;
            set
            {
                isCreateTimeAsc = value;
                RaisePropertyChanged("IsMemoryItemCreateTimeAsc");
            }
        }

        /// <summary>
        /// Progress used when the export command is invoked with a bare file library id; exports
        /// started from a row of the file list report into that row's ExportPercent instead.
        /// </summary>
        double _ExportFileItmesPercent;

        /// <summary>
        /// 历史文件集句对导出百分比
        /// </summary>
        public double ExportFileItmesPercent
        {
            get => _ExportFileItmesPercent;
            set
            {
                _ExportFileItmesPercent = value;
                RaisePropertyChanged("ExportFileItmesPercent");
            }
        }

        /// <summary>
        /// Progress of importing into a memory library; the import command sets it to a fixed 68
        /// before calling the service.
        /// </summary>
        double _ImportFilePercent;

        public double ImportFilePercent
        {
            get => _ImportFilePercent;
            set
            {
                _ImportFilePercent = value;
                RaisePropertyChanged("ImportFilePercent");
            }
        }

        bool _canExportFileItmes = true;

        /// <summary>
        /// 能否查询导出
        /// </summary>
        public bool CanExportFileItmes
        {
            get => _canExportFileItmes;
            set
            {
                _canExportFileItmes = value;
                RaisePropertyChanged("CanExportFileItmes");
            }
        }
        /// <summary>
        /// Cleared while an import runs and restored once it ends, whether it succeeded or not.
        /// </summary>
        bool _canImportToMemory = true;

        /// <summary>
        /// 能否进行导入记忆库
        /// </summary>
        public bool CanImportToMemory
        {
            get => _canImportToMemory;
            set
            {
                _canImportToMemory = value;
                RaisePropertyChanged("CanImportToMemory");
            }
        }

        bool? isMemoryCountAsc;

        public bool? IsMemoryCountAsc
        {
            get => isMemoryCountAsc;
            set
            {
                isMemoryCountAsc = value;
                RaisePropertyChanged("IsMemoryCountAsc");
            }
        }

        /// <summary>
        /// Width of the left menu. The two menu change commands switch it among 260, 520 and 630,
        /// depending on which section is open and whether its menu model is the simple one.
        /// </summary>
        double _MenuWidth = 260;

        public double MenuWidth
        {
            get => _MenuWidth;
            set
            {
                _MenuWidth = value;
                RaisePropertyChanged("MenuWidth");
            }
        }

        /// <summary>
        /// The HideLeftMenus and ShowLeftMenus messages set this together with IsExpandLeft, each
        /// time to the opposite value.
        /// </summary>
        bool _IsSplit;

        /// <summary>
        /// 是否分析左侧的菜单->新建句对等
        /// </summary>
        public bool IsSplit
        {
            get => _IsSplit;
            set { _IsSplit = value;RaisePropertyChanged("IsSplit"); }
        }

        /// <summary>
        /// Bound check-all flag for memory items; commands set it true and then false to push a
        /// reset to the bound control after the list changes.
        /// </summary>
        bool _CheckAllMemoryItems;

        public bool CheckAllMemoryItems
        {
            get => _CheckAllMemoryItems;
            set
            {
                _CheckAllMemoryItems = value;
                RaisePropertyChanged("CheckAllMemoryItems");
            }
        }


        bool _IsExpandLeft = true;

        public bool IsExpandLeft
        {
            get => _IsExpandLeft;
            set { _IsExpandLeft = value;RaisePropertyChanged("IsExpandLeft"); }
        }

        bool _isMenuDetail;
        public bool IsMenuDetail
        {
            get => _isMenuDetail;
            set
            {
                _isMenuDetail = value;
                RaisePropertyChanged("IsMenuDetail");
            }
        }
        bool _isFileMenuDetail;

        public bool IsFileMenuDetail
        {
            get => _isFileMenuDetail;
            set
            {
                _isFileMenuDetail = value;
                RaisePropertyChanged("IsFileMenuDetail");
            }
        }
        string _mfTitle;

        public string MFTitle
        {
            get => _mfTitle;
            set
            {
                _mfTitle = value;
                RaisePropertyChanged("MFTitle");
            }
        }

        /// <summary>
        /// IsExpand1 and IsExpand2 mark which left section is open, memory libraries or file
        /// libraries. LoadedAction opens one based on IsShowWithMemory, and the two menu change
        /// commands switch between them.
        /// </summary>
        bool _isExpand1;

        public bool IsExpand1
        {
            get => _isExpand1;
            set { _isExpand1 = value;RaisePropertyChanged("IsExpand1"); }
        }
        bool _isExpand2;

        public bool IsExpand2
        {
            get => _isExpand2;
            set
            {
                _isExpand2 = value;
                RaisePropertyChanged("IsExpand2");
            }
        }
        bool _CheckAllFileLibs;

        public bool CheckAllFileLibs
        {
            get => _CheckAllFileLibs;
            set
            {
                _CheckAllFileLibs = value;
                RaisePropertyChanged("CheckAllFileLibs");
            }
        }
        /// <summary>
        /// Either a MemoryDetailsUIModel or a FileDetailsUIModel. GetMemoryMenus and GetFileMenus
        /// check its type to decide whether to auto-select a library or clear the other side's
        /// selection, so it must be set before they run.
        /// </summary>
        UIModel _DetailUIModel;

        public UIModel DetailUIModel
        {
            get => _DetailUIModel;
            set { _DetailUIModel = value;RaisePropertyChanged("DetailUIModel"); }
        }
        UIModel _MemoryMenuHeadModel;

        public UIModel MemoryMenuHeadModel
        {
            get => _MemoryMenuHeadModel;
            set
            {
                _MemoryMenuHeadModel = value;
                RaisePropertyChanged("MemoryMenuHeadModel");
            }
        }
        /// <summary>
        /// Text form of the remaining word count returned by GetRemainWordsAsync.
        /// </summary>
        string _remainWordsCount;

        public string RemainWordsCount
        {
            get => _remainWordsCount;
            set
            {
                _remainWordsCount = value;
                RaisePropertyChanged("RemainWordsCount");
            }
        }


        /// <summary>
        /// Simple or detail variant of the memory menu; HandleChangeMemoryMenu toggles it, and
        /// ChangeMemoryMenuCommand reads it to pick the menu width.
        /// </summary>
        UIModel _MemoryMenuModel;

        public UIModel MemoryMenuModel
        {
            get => _MemoryMenuModel;
            set
            {
                _MemoryMenuModel = value;
                RaisePropertyChanged("MemoryMenuModel");
            }
        }
        UIModel _FileMenuHeadModel;

        public UIModel FileMenuHeadModel
        {
            get => _FileMenuHeadModel;
            set
            {
                _FileMenuHeadModel = value;
                RaisePropertyChanged("FileMenuHeadModel");
            }
        }

        UIModel _FileMenuModel;

        public UIModel FileMenuModel
        {
            get => _FileMenuModel;
            set
            {
                _FileMenuModel = value;
                RaisePropertyChanged("FileMenuModel");
            }
        }

        CBViewModel _DomainCBModels;
        public CBViewModel DomainCBModels
        {
            get => _DomainCBModels;
            set
            {
                _DomainCBModels = value;
                RaisePropertyChanged("DomainCBModels");
            }
        }

        /// <summary>
        /// One entry per memory library. Tag holds the library id, which MemoryCommonAction casts
        /// to ulong, and MemoryLists holds one entry per source and target language direction with
        /// its item count.
        /// </summary>
        ObservableCollection<ExtendMenuInfoVModel> _MemoryMenuLits;
        public ObservableCollection<ExtendMenuInfoVModel> MemoryMenuLists
        {
            get=> _MemoryMenuLits;
            set
            {
                _MemoryMenuLits = value;
                RaisePropertyChanged("MemoryMenuLists");
            }
        }

        /// <summary>
        /// Current page of file libraries from GetFileMenus; IsSelected marks rows for bulk
        /// deletion, while IsChecked marks the library whose items are displayed.
        /// </summary>
        ObservableCollection<FileInfoVModel> _FileMenuLits;

        public ObservableCollection<FileInfoVModel> FileMenuLists
        {
            get => _FileMenuLits;
            set
            {
                _FileMenuLits = value;
                RaisePropertyChanged("FileMenuLists");
            }
        }

        /// <summary>
        /// File-type filter choices from LocalClientService. GetFileMenus uses the first checked
        /// entry; a checked entry whose FileType is null, or no checked entry at all, means no type
        /// filter.
        /// </summary>
        ObservableCollection<FileTypeVModel> _FileTypeModels;

        public ObservableCollection<FileTypeVModel> FileTypeModels
        {
            get => _FileTypeModels;
            set
            {
                _FileTypeModels = value;
                RaisePropertyChanged("FileTypeModels");
            }
        }
        string _fileLibSearchText;
        public string FileLibSearchText
        {
            get => _fileLibSearchText;
            set
            {
                _fileLibSearchText = value;
                RaisePropertyChanged("FileLibSearchText");
            }
        }

        string _FileItemsSearchText;

        public string FileItemsSearchText
        {
            get => _FileItemsSearchText;
            set
            {
                _FileItemsSearchText = value;
                RaisePropertyChanged("FileItemsSearchText");
            }
        }
        FileType? _fileLibFileType;

        public FileType? FileLibFileType
        {
            get => _fileLibFileType;
            set
            {
                _fileLibFileType = value;
                RaisePropertyChanged("FileLibFileType");
            }
        }

        /// <summary>
        /// Paging state for file libraries. GetFileMenus divides TotalCount by Size, so Size must
        /// be nonzero; LoadedAction sets it to 10.
        /// </summary>
        PageInfoVModel _fileLibPage = new PageInfoVModel();

        public PageInfoVModel FileLibsPage
        {
            get => _fileLibPage;
            set
            {
                _fileLibPage = value;
                RaisePropertyChanged("FileLibsPage");
            }
        }

        string _FileItemSourceName;

        /// <summary>
        /// The getter ignores any assigned value and re-reads the cached file library each time,
        /// giving an empty string when none is selected. Assigning any value therefore only raises
        /// the change notification, which DeleteFileLibsCommand relies on after the last library is
        /// removed.
        /// </summary>
        public string FileItemSourceName
        {
            get
            {
                return _FileItemSourceName = CacheService.Current.FileLib == null ? "" : CacheService.Current.FileLib.ItemSource;
            }
            set
            {
                _FileItemSourceName = value;
                RaisePropertyChanged("FileItemSourceName");
            }
        }
        string _FileItemTargetName;

        public string FileItemTargetName
        {
            get
            {
                return _FileItemTargetName = CacheService.Current.FileLib == null ? "" : CacheService.Current.FileLib.ItemTarget;
            }
            set
            {
                _FileItemTargetName = value;
                RaisePropertyChanged("FileItemTargetName");
            }
        }

        MenuInfoVModel _domainCBModel;

        public MenuInfoVModel DomainCBModel
        {
            get => _domainCBModel;
            set
            {
                _domainCBModel = value;
                RaisePropertyChanged("DomainCBModel");
            }
        }
        ObservableCollection<MenuInfoVModel> _domainModels;

        public ObservableCollection<MenuInfoVModel> DomainModels
        {
            get => _domainModels;
            set
            {
                _domainModels = value;
                RaisePropertyChanged("DomainModels");
            }
        }

        int _AddedFileCount;

        public int AddedFileCount
        {
            get => _AddedFileCount;
            set { _AddedFileCount = value;RaisePropertyChanged("AddedFileCount"); }
        }

        int _fileItemIndex;

        public int FileItemIndex
        {
            get => _fileItemIndex;
            set { _fileItemIndex = value;RaisePropertyChanged("FileItemIndex"); }
        }
        /// <summary>
        /// Built by GetFlags in the fixed order Today, All, Recent7, Custom, and
        /// ResetSearchMemoryItemsConditionCommand relies on that order when it checks the second
        /// entry. MemoryCommonAction takes the date range from the checked entry; All carries no
        /// dates, so no date filter is sent.
        /// </summary>
        ObservableCollection<SearchDateVModel> _SearchDateVModels;

        public ObservableCollection<SearchDateVModel> SearchDates
        {
            get => _SearchDateVModels;
            set { _SearchDateVModels = value;RaisePropertyChanged("SearchDates"); }
        }

        public RelayCommand CancelExportCommand { get; set; }


        public RelayCommand DeleteFileLibsCommand { get; set; }
        public RelayCommand SearchLocalFileItemsCommand { get; set; }
        public RelayCommand ExportFileItemsCommand { get; set; }

        public RelayCommand SaveFileItemCommand { get; set; }

        public RelayCommand HandleChatAddressCommand { get; set; }

        public RelayCommand RefrenshMemoryLibCommand { get; set; }
        public RelayCommand RefrenshFileLibCommand { get; set; }
        public RelayCommand CreateTranslatedEditUrlCommand { get; set; }

        /// <summary>
        /// Each read builds a new command that only shows the localized please-wait message;
        /// assignments are ignored.
        /// </summary>
        public RelayCommand HelpCommand
        {
            get
            {
                return new RelayCommand(() => { MessageBase.Info(LanguageManager.Lang.StringMsg_PleaseWait); });
            }
            set { }
        }
        public RelayCommand ToLineCommand { get; set; }
        public RelayCommand SaveToMemoryCommand { get; set; }
        public RelayCommand SelectedValueChangedCommand { get; set; }


        public RelayCommand ChangeMemoryMenuCommand { get; set; }
        public RelayCommand ChangeFileMenuCommand { get; set; }

        bool _IsOffVersion;

        public bool IsOffVersion
        {
            get => _IsOffVersion;
            set
            {
                _IsOffVersion = value;
                RaisePropertyChanged("IsOffVersion");
            }
        }

        /// <summary>
        /// 文件目录名称选中命令
        /// </summary>
        public RelayCommand FileLibCheckedCommand { get; set; }

        #region 记忆库命令
        public RelayCommand SaveMemoryItemCommand { get; set; }

        public RelayCommand SaveLeftMemoryItemCommand { get; set; }
        public RelayCommand SaveRightMemoryItemCommand { get; set; }
        public RelayCommand LostLeftMemoryItemCommand { get; set; }
        public RelayCommand LostRightMemoryItemCommand { get; set; }

        /// <summary>
        /// 添加新的句对的弹出框
        /// </summary>
        public RelayCommand ShowNewMemoryCommand { get; set; }

        public RelayCommand ShowSampleFileCommand { get; set; }

        public RelayCommand ImportSigleFileToMemoryCommand { get; set; }

        public RelayCommand QueryMemoryItemsCommand { get; set; }

        public RelayCommand QueryFileItemsCommand { get; set; }

        public RelayCommand QueryFileLibsCommand { get; set; }

        public RelayCommand HandleMemoryToDisplayCommand { get; set; }
        public RelayCommand HandleFileToDisplayCommand { get; set; }

        /// <summary>
        /// 最近7天
        /// </summary>
        public RelayCommand Rencent7DateCommand { get; set; }

        /// <summary>
        /// 全部日期
        /// </summary>
        public RelayCommand AllDateCommand { get; set; }
        /// <summary>
        ///自定义日期
        /// </summary>
        public RelayCommand CustomDateCommand { get; set; }
        /// <summary>
        /// 确认自定义日期
        /// </summary>
        public RelayCommand EnsureCustomDateCommand { get; set; }

        /// <summary>
        /// 新建句对
        /// </summary>
        public RelayCommand ShowNewSentencePairCommand { get; set; }
        /// <summary>
        /// 查找替换
        /// </summary>
        public RelayCommand ShowFindAndReplaceCommand { get; set; }

        public RelayCommand UpdateDoubleLangCommand { get; set; }

        public RelayCommand UpdateCheckedAllMemoryItemsCommand { get; set; }
        public RelayCommand UpdateCheckedAllFileItemsCommand { get; set; }
        public RelayCommand UpdateCheckedAllFileLibsCommand { get; set; }
        public RelayCommand DeleteMemoryItemsCommand { get; set; }
        public RelayCommand ResetSearchMemoryItemsConditionCommand { get; set; }
        public RelayCommand ResetSearchFileItemsConditionCommand { get; set; }

        /// <summary>
        /// 新建句对命令
        /// </summary>
        public InteractionRequest<ICallBackNotification> CallNewSentencePairRequest { get; set; }

        public InteractionRequest<ICallBackNotification> CallFindReplaceRequest { get; set; }


        #endregion

        /// <summary>
        /// Replaced by each export. CancelExportCommand cancels whichever source the latest export
        /// created, so it expects an export to have started first.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }
        public MemoriesAndFilesViewModel()
        {
            // Only sets the title and creates commands and interaction requests; service data is
            // loaded later by LoadedAction.
            InitVars();
            InitCommand();
            InitRequest();
        }
        void InitVars()
        {
            // The title joins the cached user name and a localized label with a colon; the
            // UpdateLangMenus handler rebuilds it the same way after a language change.
            MFTitle = CacheService.Current.User.UserName + ":" + LanguageManager.Lang.StringLabel_CloudAndHistoryFile;
            IsOffVersion = CacheService.Current.IsOffVersion;
        }
        void InitRequest()
        {
            CallNewSentencePairRequest = new InteractionRequest<ICallBackNotification>();
            CallFindReplaceRequest=new InteractionRequest<ICallBackNotification>();
        }

        /// <summary>
        /// Registers handlers under message names; each handler runs when a message with that name
        /// is sent, including the names this class sends itself, such as UpdateMemoryLibs.
        /// </summary>
        public override void InitAggs()
        {
            // After a language switch, recomputes the tooltip of every memory direction. Each code
            // is looked up as the LangUnit property named StringFlags_ plus the upper-cased code,
            // so code "ab" reads StringFlags_AB, and the source and target names are joined with
            // "=>". Each code needs a matching property, because GetValue is called on the lookup
            // result.
            MessageReceiver.MessageReceive(this, "UpdateLangMenusMF", (Arg) =>
            {
                if (MemoryMenuLists != null && MemoryMenuLists.Any())
                {
                    MemoryMenuLists.ToList().ForEach(T =>
                    {
                        if (T.MemoryLists != null && T.MemoryLists.Any())
                        {
                            T.MemoryLists.ToList().ForEach(T1 =>
                            {
                                T1.ItemTips = typeof(LangUnit).GetProperties()
                                    .FirstOrDefault(T0 => T0.Name == "StringFlags_" + T1.ItemSource.ToUpper())
                                    .GetValue(LanguageManager.Lang) + "=>" + typeof(LangUnit).GetProperties()
                                    .FirstOrDefault(T0 => T0.Name == "StringFlags_" + T1.ItemTarget.ToUpper())
                                    .GetValue(LanguageManager.Lang);
                            });

                        }
                    });
                }
                // The same tooltip rebuild for the file libraries on the current page.
                if (FileMenuLists != null && FileMenuLists.Any())
                {
                    FileMenuLists.ToList().ForEach(T =>
                    {
                        T.ItemTips = typeof(LangUnit).GetProperties()
                            .FirstOrDefault(T0 => T0.Name == "StringFlags_" + T.ItemSource.ToUpper())
                            .GetValue(LanguageManager.Lang) + "=>" + typeof(LangUnit).GetProperties()
                            .FirstOrDefault(T0 => T0.Name == "StringFlags_" + T.ItemTarget.ToUpper())
                            .GetValue(LanguageManager.Lang);
                    });
                }
            });

            MessageReceiver.MessageReceive(this, "HideLeftMenus", (Arg) =>
            {
                IsSplit = true;
                IsExpandLeft = false;
            });

            MessageReceiver.MessageReceive(this, "ShowLeftMenus", (Arg) =>
            {
                IsSplit = false;
                IsExpandLeft = true;
            });

            // Reloads the memory library list; commands in this class send this name after adding
            // or deleting pairs.
            MessageReceiver.MessageReceive(this, "UpdateMemoryLibs", async (Arg) =>
            {
                await GetMemoryMenus();
            });

            MessageReceiver.MessageReceive(this, "UpdateFileLibs", async (Arg) =>
            {
                await GetFileMenus();
            });


            // Refreshes only the count; DueDate is left as it was.
            MessageReceiver.MessageReceive(this, "UpdateLeftWordsCount", async (Arg) =>
            {
                var userWord = await GetLeftWordsCount();
                var count = userWord.RemainWords;
                RemainWordsCount = count.ToString();
            });

            // Rebuilds everything whose text depends on the UI language. The chosen language codes
            // are saved first, because GetFlags resets both selections to the first entry; they
            // are then looked up again by Tag, and a code that is no longer present leaves the
            // selection null.
            MessageReceiver.MessageReceive(this, "UpdateLangMenus", async (Arg) =>
            {
                if (SourceLangCBModel != null && TargetLangCBModel != null)
                {
                    var sourceCode = SourceLangCBModel.Tag.ToString();
                    var targetCode = TargetLangCBModel.Tag.ToString();
                    await GetFlags(null, null);
                    SourceLangCBModel = LangLists.FirstOrDefault(x => x.Tag.ToString() == sourceCode);
                    TargetLangCBModel = LangLists2.FirstOrDefault(mo => mo.Tag.ToString() == targetCode);
                }
                // Then reloads the menus, date label, file types, word count, due date, domains
                // and title, each with the new language strings.
                await GetMemoryMenus();
                UpdateMemorySearchDateStr();
                FileTypeModels = new ObservableCollection<FileTypeVModel>(GetFileTypeModels());
                var userWord = await GetLeftWordsCount();
                var count = userWord.RemainWords;
                RemainWordsCount = count.ToString();
                DueDate = userWord.DateDue == null ? "" : userWord.DateDue.Value.ToString("yyyy-MM-dd") + LanguageManager.Lang.StringLabel_Due;
                await InitDomainModel();
                await InitVersionDomains();
                MFTitle = CacheService.Current.User.UserName + ":" + LanguageManager.Lang.StringLabel_CloudAndHistoryFile;
            });

            // The argument must be text that bool.Parse accepts, such as True or False, and
            // DoubleLangItems must already exist, which GetFlags sets up during loading.
            MessageReceiver.MessageReceive(this, "UpdateIsDoubleLang", (Arg) =>
            {
                IsDoubleLang = bool.Parse(Arg.ToString());
                if (DoubleLangItems.Any(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum))
                {
                    DoubleLangItem = DoubleLangItems.Single(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum);
                    DoubleLangItem.IsChecked = true;
                }
            });

            // Re-runs the whole loading sequence, which resets paging and menus to their starting
            // state.
            MessageReceiver.MessageReceive(this, "SetMemoriesAndFilesLoaded", (Arg) =>
            {
                LoadedAction();
            });
        }

        /// <summary>
        /// Maps the cached bilingual layout onto the service enum, member by member; any value
        /// without a case falls back to None.
        /// </summary>
        EBilingualType GetEBilingualType()
        {
            switch (CacheService.Current.DoubleLangEnum)
            {
                case DoubleLangEnum.None:
                    {
                        return EBilingualType.None;
                    }
                case DoubleLangEnum.CrossParagraphAndSourceFirst:
                    {
                        return EBilingualType.CrossParagraphAndSourceFirst;
                    }
                case DoubleLangEnum.CrossParagraphAndDestinationFirst:
                    {
                        return EBilingualType.CrossParagraphAndDestinationFirst;
                    }
                case DoubleLangEnum.CrossRowAndDestinationFirst:
                    {
                        return EBilingualType.CrossRowAndDestinationFirst;
                    }
                case DoubleLangEnum.CrossRowAndSourceFirst:
                    {
                        return EBilingualType.CrossRowAndSourceFirst;
                    }
                case DoubleLangEnum.CrossPageAndSourceFirst:
                    {
                        return EBilingualType.CrossPageAndSourceFirst;
                    }
                case DoubleLangEnum.CrossPageAndDestinationFirst:
                    {
                        return EBilingualType.CrossPageAndDestinationFirst;
                    }
                default:
                    {
                        return EBilingualType.None;
                    }
            }
        }

        /// <summary>
        /// Maps the cached translate mode onto the service enum; an unmapped value falls back to
        /// PreTranslate.
        /// </summary>
        Core.Model.TranslateMode GetTranslateMode()
        {
            switch (CacheService.Current.TranslateMode)
            {
                case Client.Service.StaticService.TranslateMode.PreTranslate:
                    {
                        return Core.Model.TranslateMode.PreTranslate;
                    }
                case Client.Service.StaticService.TranslateMode.CorrectTreanslate:
                    {
                        return Core.Model.TranslateMode.CorrectTreanslate;
                    }
                case Client.Service.StaticService.TranslateMode.BackTranslate:
                    {
                        return Core.Model.TranslateMode.BackTranslate;
                    }
                default:
                    {
                        return Core.Model.TranslateMode.PreTranslate;
                    }
            }
        }

       

        void InitCommand()
        {
            // Asks the service for an editing URL for the cached file library, using the
            // EditUrlAddress app setting and the cached credentials, then opens it. A file library
            // must be selected; an empty reply does nothing, and a failure to open shows the
            // no-browser message.
            CreateTranslatedEditUrlCommand = new RelayCommand(
                async () =>
                {
                    var url = System.Configuration.ConfigurationManager.AppSettings["EditUrlAddress"];
                    Log.Info("CreateTranslatedEditUrlAsync->" + url);
                    var urlBack =await
                        ClientManager.CreateTranslatedEditUrlAsync(url, CacheService.Current.User.UserName,
                            CacheService.Current.User.Password, CacheService.Current.FileLib.ID,
                            CacheService.Current.FileLib.Name);
                    if (!string.IsNullOrEmpty(urlBack))
                    {
                        Log.Info("CreateTranslatedEditUrlAsync->" + urlBack);
                        try
                        {
                            LocalClientService.OpenTransletedFile(urlBack, false);
                        }
                        catch (Exception exception)
                        {
                            Log.Error(exception.Message, exception);
                            MessageBase.Info(LanguageManager.Lang.StringError_NoWebExpoloer);
                        }
                    }
                });

            RefrenshMemoryLibCommand = new RelayCommand(async () =>
            {
                await GetMemoryMenus();
            });

            RefrenshFileLibCommand = new RelayCommand(async () =>
            {
                await GetFileMenus();
            });

            // The parameter is either one FileInfoVModel to delete, or anything else, in which
            // case every row with IsSelected is deleted. With nothing to delete, the command
            // returns without calling the service.
            DeleteFileLibsCommand = new RelayCommand(async (obj) =>
            {
                List<ulong> ids = new List<ulong>();
                if (obj is FileInfoVModel)
                {
                    ids.Add((obj as FileInfoVModel).ID);
                }
                else
                {
                    ids = FileMenuLists.Where(t => t.IsSelected).Select(T => T.ID).ToList();
                }

                if (ids.Count == 0)
                {
                    return;
                }

                //delete file
                await DeleteFileLibsAction(ids);
                //refresh menus
                FileLibsPage.Index = 1;
                // After deletion the list goes back to page one and reloads. The check-all flag is
                // then pulsed true and false so the bound header checkbox resets, and when no
                // libraries remain, the name properties are notified so they show empty text.
                await GetFileMenus();
                //refresh detail
                CheckAllFileLibs = true;
                CheckAllFileLibs = false;
                if (FileLibsPage.TotalCount == 0)
                {
                    FileItemSourceName = FileItemTargetName = null;
                }
            });

            // Runs the client-side search over the file items already loaded; no service call is
            // made.
            SearchLocalFileItemsCommand = new RelayCommand(async (obj) =>
            {
                await HandleSearchFileItems();
            });
            HandleChatAddressCommand = new RelayCommand(() =>
            {
                LocalClientService.HandleChatAddress();
            });

            // Expects a list of two objects: the new target text and the MFModel being edited.
            // Blank text, or text equal to the current target after trimming, is rejected with a
            // message before anything is sent.
            SaveFileItemCommand = new RelayCommand(
                async (obj) =>
                {
                    var paras = obj as List<object>;
                    if (string.IsNullOrWhiteSpace(paras[0].ToString().TrimEnd().TrimStart()))
                    {
                        MessageBase.Info(LanguageManager.Lang.StringMsg_EnterNullText);
                        return;
                    }
                    var item = paras[1] as MFModel;
                    if (item.Target.Trim().Equals(paras[0].ToString().Trim()))
                    {
                        MessageBase.Info(LanguageManager.Lang.StringMsg_EnterSameText);
                        return;
                    }

                    var target = paras[0].ToString();
                    var ufi = new List<UpdateFileItem>();
                    ufi.Add(new UpdateFileItem()
                    {
                        Id = (paras[1] as MFModel).Id,
                        TgtContent = target,

                    });
                    // The steps run in this order: update the file item on the server, update the
                    // row locally, mark it as coming from the user memory library, tell other
                    // views through CommitSaveFileItem, add the pair to the memory library of
                    // DomainCBModel, then ask for the memory menus to reload.
                    await SaveFileItemAction(ufi);
                    item.Target = target;
                    if (!item.Info.Equals("UserMemoryLib"))
                    {
                        item.Info = "UserMemoryLib";
                    }
                    //记忆库添加保存的单个句对
                    MessageBase.NotifyObject("CommitSaveFileItem", item);
                    await AddNewToMemoryLib(DomainCBModel.ID, item.Source, item.Target);
                    MessageBase.Notify("UpdateMemoryLibs");
                });

            // Cancels the token passed to the latest TranslateFileByFileLibId call; the export
            // command then handles the resulting cancellation exception.
            CancelExportCommand = new RelayCommand(() =>
            {
                CancellationTokenSource.Cancel();
                Log.Info("CancelExportCommand-> Cancel！");
            });

            // Accepts a ulong file library id, which reports progress into ExportFileItmesPercent
            // and records the local event under the cached file library's name. It also accepts a
            // FileInfoVModel, which reports into that row. Any other argument throws
            // NullReferenceException before the export starts.
            ExportFileItemsCommand = new RelayCommand(async (obj) =>
            {
                ulong fileLibId = 0;
                var fileName = string.Empty;
                if (obj is ulong)
                {
                    fileLibId = (ulong)obj;
                    ExportFileItmesPercent = 0;
                    fileName = CacheService.Current.FileLib.Name;
                }
                else
                {
                    var f = obj as FileInfoVModel;
                    if (f != null)
                    {
                        fileLibId = f.ID;
                        f.ExportPercent = 0;
                        f.IsExporting = true;
                        fileName = f.Name;
                    }
                    else
                        throw new NullReferenceException();
                }

                IsCancelExport = true;
                try
                {
                    LocalEventModel localdata = null;
                    // Looks up the stored configuration whose key equals the lower-cased user
                    // name, to read the bilingual setting; the export folder comes from the
                    // ExportPath local setting.
                    var userConfiguration =
                        UserConfigurationMapper.MapVmodelToEntity(
                            LocalClientService.GetUserConfiguration((Y, K) => Y == CacheService.Current.User.UserName.ToLower()
                                .ToLower()));
                    var path = LocalClientService.GetDicStrsTableData("ExportPath");
                    // Progress callback. The percent is rounded to a whole number by formatting
                    // with F0 and parsing back, so 42.6 becomes 43; it is then written to the
                    // matching progress property and forwarded with the local event record through
                    // UpdateLocalTranslatePercent. The closure captures localdata, which is
                    // assigned before the export call, so callbacks see the recorded event.
                    async Task UpdatePercentAction(StepInfo<CS_TranslateStep> p)
                    {
                        Log.Info("导出文件 updatePercent:" + p + "->" + p.Percent.ToString());

                        if (obj is ulong)
                        {
                            ExportFileItmesPercent = double.Parse(p.Percent.ToString("F0"));
                        }
                        else
                        {
                            var f = obj as FileInfoVModel;
                            if (f != null)
                            {
                                f.ExportPercent = double.Parse(p.Percent.ToString("F0"));
                            }
                        }
                        MessageBase.NotifyObject("UpdateLocalTranslatePercent", (localdata, double.Parse(p.Percent.ToString("F0")).ToString()));
                    }

                    // A new source is created for each export, so cancelling an earlier export
                    // does not carry over.
                    CancellationTokenSource = new CancellationTokenSource();

                    // Collects the call's arguments so they can be logged as one line before the
                    // call; the run mode prefers AdministratorDebug, then Debug, then Release.
                    var request = new
                    {
                        TranslateRequestId = Guid.NewGuid(),
                        fileLibId,
                        tgtDir = path,
                        isDoubleLang = userConfiguration.DoubleLang != DoubleLangEnum.None,
                        ispow = userConfiguration.DoubleLang == DoubleLangEnum.CrossParagraphAndSourceFirst,
                        isDebug = CacheService.Current.IsDebug,
                        isPreView = CacheService.Current.IsPreView,
                        translateMode = GetTranslateMode(),
                        Token = CancellationTokenSource.Token,
                        RunMode =
                            CacheService.Current.IsAdminDebug
                                ? RunMode.AdministratorDebug
                                : (CacheService.Current.IsDebug ? RunMode.Debug : RunMode.Release),
                        EBilingualType = GetEBilingualType(),
                    };

                    // Logs the cached file library state; this only writes to the log and does not
                    // stop the export.
                    if (CacheService.Current.FileLib != null&& CacheService.Current.FileLib.Name!=null)
                    {
                        Log.Info("导出文件 FileLib:" + CacheService.Current.FileLib.Name);
                    }
                    else if (CacheService.Current.FileLib == null)
                    {
                        Log.Info("导出文件 FileLib: null");
                    }
                    else if(CacheService.Current.FileLib.Name == null)
                    {
                        Log.Info("导出文件 FileLib: Name null");
                    }

                    Log.Info("导出文件 RecordLocalEvent Begin");
                    localdata = LocalClientService.RecordLocalEvent("Export", fileName);
                    Log.Info("导出文件 RecordLocalEvent End");
                    Func<StepInfo<CS_TranslateStep>, Task> callback = UpdatePercentAction;
                    LogRequest("文件导出 TranslateFileByFileLibId", request.ToString());
                    // Runs the export and returns the target directory, which is then opened
                    // locally and recorded as a successful local event.
                    var tgtDir = await ClientManager.TranslateFileByFileLibId(
                        request.fileLibId, request.tgtDir,
                        request.EBilingualType,
                        request.RunMode,
                        request.translateMode, callback, request.Token);
                    LocalClientService.OpenTransletedFile(tgtDir, false);
                    LogRequest("文件导出 成功 TranslateFileByFileLibId",tgtDir);
                    Log.Info("导出文件 SuccessedLocalEvent Begin");
                    LocalClientService.SuccessedLocalEvent(tgtDir, null, "Export");
                    Log.Info("导出文件 SuccessedLocalEvent End");
                }
                catch (Exception exception)
                {
                    // Cancellation and failure are recorded separately as local events, and only a
                    // real failure shows an error to the user. The exception is not rethrown, so
                    // the reset code below runs in both cases.
                    if(exception is OperationCanceledException|| exception is TaskCanceledException)
                    {
                        //导出取消
                        IsCanceling = false;
                        Log.Info(" 文件导出 TranslateFileByFileLibId -> Canceled!");
                        LocalClientService.CancelOrFailedLocalEvent("Canceled", "Export", exception);
                    }
                    else
                    {
                        LogRequest("文件导出 失败 TranslateFileByFileLibId", "Failed");
                        Log.Error(exception.Message, exception);
                        LocalClientService.CancelOrFailedLocalEvent("Failed", "Export", exception);
                        MessageBase.Info(LanguageManager.Lang.StringError_ExportFileFailed ?? "");
                    }
                }
                // Restores whichever progress display this call used, the row's or the global one,
                // and ends the export state.
                if (obj is FileInfoVModel)
                {
                    (obj as FileInfoVModel).IsExporting = false;
                    (obj as FileInfoVModel).ExportPercent = 0;
                }
                else
                {
                    CanExportFileItmes = true;
                    ExportFileItmesPercent = 0;
                }
                IsCancelExport = false;
            });

            // The parameter is a one-based line number as text, and it is sent as zero-based, so
            // "5" is sent as "4".
            ToLineCommand = new RelayCommand((obj) =>
            {
                var line = int.Parse(obj.ToString()) - 1;
                MessageBase.Notify("ToFileLine", line.ToString());
            });

            // Adds every checked file row to the memory library whose id is DomainCBModel.ID.
            // AddNewToMemoryLib returns false when no rows are checked, and only a true result
            // refreshes the menus, resets the check-all box and shows the success message with the
            // library name.
            SaveToMemoryCommand = new RelayCommand(async () =>
            {
                var result = await AsyncExtessions.ExecuteRequestAsync(this, AddNewToMemoryLib(DomainCBModel.ID),
                    "AddOrUpdateMemoryItemsAsync", () => { }, true, true);
                if (result)
                {
                    MessageBase.Notify("UpdateMemoryLibs");
                    CheckAllFileItems = true;
                    CheckAllFileItems = false;
                    MessageBase.Info(LanguageManager.Lang.StringMsg_AddToMemoryLibSuccessed + " " + DomainCBModel.Name + " ！");
                }
            });

            // Ignores an entry with id 0 and a reselection of the cached version id. Otherwise it
            // stores the id in the user's extended info under the current domain type, saves that,
            // and updates the cache last.
            SelectedValueChangedCommand = new RelayCommand(async (obj) =>
            {
                var md = obj as MenuInfoVModel;
                if(md.ID==0|| md.ID == CacheService.Current.DVersionID)
                {
                    return;
                }
                DomainCBModel = md;
                var userConfiguration = await LocalClientService.GetAppointUserExtendInfos(CacheService.Current.User.UserName.ToLower());
                // The dictionary key is the text of the current domain type, so each domain type
                // keeps its own chosen version.
                userConfiguration.DVersionToGuids[CacheService.Current.DomainType.ToString()] = md.ID;
                await LocalClientService.UpdateAppointUserDomainVersions(CacheService.Current.User.UserName.ToLower(),
                    userConfiguration);
                CacheService.Current.DVersionID = md.ID;
            });

            // One assignment updates both the stored configuration and the cache; the
            // configuration is then broadcast to be saved, and menus are told to refresh their
            // bilingual state.
            UpdateDoubleLangCommand = new RelayCommand((item) =>
            {
                var it = item as DoubleLangVModel;
                if (it != null)
                {
                    UserConfiguration userConfiguration =
                        UserConfigurationMapper.MapVmodelToEntity(
                            LocalClientService.GetUserConfiguration((Y, K) => Y == CacheService.Current.User.UserName.ToLower()));
                    userConfiguration.DoubleLang = CacheService.Current.DoubleLangEnum = it.DoubleLangEnum;
                    MessageBase.NotifyObject("UpdateUserConfigrations", userConfiguration);
                    MessageBase.Notify("UpdateMenuDoubleLang");
                }
            });

            // Puts the memory search back to its defaults: no text, the first source and target
            // entries, page one, no sort and the All date entry, which is second in SearchDates.
            // It does not run a query itself.
            ResetSearchMemoryItemsConditionCommand = new RelayCommand(() =>
            {
                MemoryItemsSearchText = null;
                SourceLangCBModel = LangLists.First();
                TargetLangCBModel = LangLists2.First();
                MemoryItemsPage.Index = 1;
                IsMemoryItemCreateTimeAsc = null;
                SearchDates.Skip(1).First().IsChecked = true;
            });

            // Clearing the text and re-running the local search restores the full cloned list.
            ResetSearchFileItemsConditionCommand = new RelayCommand(() =>
            {
                FileItemsSearchText = null;
                SearchLocalFileItemsCommand.Execute("SearchFileItems");
            });

            // As with file library deletion, a single MFModel argument deletes that row, and
            // anything else deletes the checked rows. An empty selection shows a message instead
            // of calling the service.
            DeleteMemoryItemsCommand = new RelayCommand(async (obj) =>
            {
                List<ulong> ids = new List<ulong>();
                if (obj is MFModel)
                {
                    ids.Add((obj as MFModel).Id);
                }
                else
                {
                    ids = MainListsMemory.Where(t => t.IsChecked == true).Select(T => T.Id).ToList();
                }
                if (ids.Count == 0)
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_SelectNoItems);
                    return;
                }

                // After deletion the page resets to one, the check-all box is pulsed to reset, and
                // the menus reload to update their counts.
                await DeleteMemoryItemsAction(ids);

                //refresh menus
                MemoryItemsPage.Index = 1;
                //refresh detail
                CheckAllMemoryItems = true;
                CheckAllMemoryItems = false;

                MessageBase.Notify("UpdateMemoryLibs");
            });
            // The argument is the text CheckedAll or UncheckedAll; any other text leaves the rows
            // unchanged. The ToList copy lets ForEach be used on the observable collection.
            UpdateCheckedAllFileLibsCommand = new RelayCommand((obj) =>
            {
                var check = obj.ToString();
                if (check == "CheckedAll")
                {
                    FileMenuLists.ToList().ForEach(t => t.IsSelected = true);
                }
                else if (check == "UncheckedAll")
                {
                    FileMenuLists.ToList().ForEach(t => t.IsSelected = false);
                }
            });
            UpdateCheckedAllFileItemsCommand = new RelayCommand((obj) =>
            {
                var check = obj.ToString();
                if (check == "CheckedAll")
                {
                    MainListsFile.ToList().ForEach(t => t.IsChecked = true);
                }
                else if (check == "UncheckedAll")
                {
                    MainListsFile.ToList().ForEach(t => t.IsChecked = false);
                }
            });
            UpdateCheckedAllMemoryItemsCommand = new RelayCommand((obj) =>
            {
                var check = obj.ToString();
                if (check == "CheckedAll")
                {
                    MainListsMemory.ToList().ForEach(t => t.IsChecked = true);
                }
                else if (check == "UncheckedAll")
                {
                    MainListsMemory.ToList().ForEach(t => t.IsChecked = false);
                }
            });
            // Expects the source text, the target text and the MFModel, and both texts must be
            // non-blank. The row is updated only after the server call; the left cell then
            // switches back from edit to display and is marked modified.
            SaveLeftMemoryItemCommand = new RelayCommand(
                async (obj) =>
                {
                    var paras = obj as List<object>;
                    if (string.IsNullOrWhiteSpace(paras[0].ToString().TrimEnd().TrimStart()) || string.IsNullOrWhiteSpace(paras[1].ToString().TrimEnd().TrimStart()))
                    {
                        MessageBase.Info(LanguageManager.Lang.StringMsg_EnterNullText);
                        return;
                    }
                    //记忆库历史更新句对
                    var request = new
                    {
                        memoryItemId = (paras[2] as MFModel).Id,
                        srcContent = paras[0].ToString(),
                        tgtContent = paras[1].ToString()
                    };
                    LogRequest("UpdateMemoryItemAsync", request.ToString());
                    await AsyncExtessions.ExecuteRequestAsync(this,
                        ClientManager.Proxy.UpdateMemoryItemAsync(request.memoryItemId, request.srcContent, request.tgtContent),
                        "UpdateMemoryItemAsync", null, true, true);
                    LogResult("UpdateMemoryItemAsync", null);
                    var mo = paras[2] as MFModel;
                    mo.Source = paras[0].ToString();
                    mo.Target = paras[1].ToString();
                    mo.IsLeftShowEdit = false;
                    mo.IsLeftShowDisplay = true;
                    mo.IsLeftModify = true;
                });

            // The same update as the left-hand command, applied to the right-hand cell's display
            // flags.
            SaveRightMemoryItemCommand = new RelayCommand(
                async (obj) =>
                {
                    var paras = obj as List<object>;
                    if (string.IsNullOrWhiteSpace(paras[0].ToString().TrimEnd().TrimStart()) || string.IsNullOrWhiteSpace(paras[1].ToString().TrimEnd().TrimStart()))
                    {
                        MessageBase.Info(LanguageManager.Lang.StringMsg_EnterNullText);
                        return;
                    }
                    //记忆库历史更新句对
                    var request = new
                    {
                        memoryItemId = (paras[2] as MFModel).Id,
                        srcContent = paras[0].ToString(),
                        tgtContent = paras[1].ToString()
                    };
                    LogRequest("UpdateMemoryItemAsync", request.ToString());
                    await AsyncExtessions.ExecuteRequestAsync(this,
                        ClientManager.Proxy.UpdateMemoryItemAsync(request.memoryItemId, request.srcContent, request.tgtContent),
                        "UpdateMemoryItemAsync", null, true, true);
                    LogRequest("UpdateMemoryItemAsync", null);
                    var mo = paras[2] as MFModel;
                    mo.Source = paras[0].ToString();
                    mo.Target = paras[1].ToString();
                    mo.IsRightShowEdit = false;
                    mo.IsRightShowDisplay = true;
                    mo.IsRightModify = true;
                });

            // Opens the find-and-replace dialog. Cancelling clears both cached texts and
            // broadcasts ClearReplace; confirming changes nothing here.
            ShowFindAndReplaceCommand = new RelayCommand(() =>
            {
                var title = LanguageManager.Lang.StringWindow_FindAndReplace;
                CallFindReplaceRequest.Raise(
                    new CallBackNotification { Title = title },
                    r =>
                    {
                        r.Confirmed.TrueAction(() => { }).FalseAction(() =>
                        {
                            CacheService.Current.FindText = CacheService.Current.ReplaceText = null;
                            MessageBase.Notify("ClearReplace");
                        });
                    });
            });
            // On confirmation the page resets, the memory menus reload, and a confirmation message
            // offers to run this command again, so pairs can be added one after another.
            ShowNewSentencePairCommand = new RelayCommand(() =>
            {
                var title = LanguageManager.Lang.StringWindow_AddSentencePair;
                CallNewSentencePairRequest.Raise(
                    new CallBackNotification { Title = title },
                    r =>
                    {
                        if (r.Confirmed)
                        {
                            MemoryItemsPage.Index = 1;
                            MessageBase.Notify("UpdateMemoryLibs");
                            MessageBase.ConfirmSepical(LanguageManager.Lang.StringMsg_AddSuccessed ?? "",
                                new Action(() => ShowNewSentencePairCommand.Execute(null)));
                        }
                    });
            });

            // The type is set before the popup closes, because the IsDateOpen setter reads
            // MemoryDateType to decide how to reset the radio buttons and dates.
            Rencent7DateCommand = new RelayCommand(() =>
            {
                MemoryDateType = Modules.Components.ViewModels.MemoryDateType.Rencent7;
                IsDateOpen = false;
            });
            AllDateCommand = new RelayCommand(() =>
            {
                MemoryDateType = Modules.Components.ViewModels.MemoryDateType.All;
                IsDateOpen = false;
            });
            // A custom date takes effect only through EnsureCustomDateCommand; this command does
            // nothing.
            CustomDateCommand = new RelayCommand(() => { });
            EnsureCustomDateCommand = new RelayCommand(() =>
            {
                MemoryDateType = Modules.Components.ViewModels.MemoryDateType.Custom;
                IsDateOpen = false;
            });

            // Switches the detail pane to file mode. The memory library selection is cleared
            // first, the detail model is replaced only if it is the memory one, and then the
            // chosen library's items are loaded.
            HandleFileToDisplayCommand = new RelayCommand(async (obj) =>
            {
                ClearMemoryLibChecked();
                if (DetailUIModel is MemoryDetailsUIModel)
                {
                    DetailUIModel = new FileDetailsUIModel();
                }
                CheckAllFileItems = false;
                await FileCommonAction(obj as FileInfoVModel);
            });

            // Mirror of the file case, with the memory item page reset to one before the query.
            HandleMemoryToDisplayCommand = new RelayCommand(async (obj) =>
                 {
                     ClearFileLibChecked();
                     if (DetailUIModel is FileDetailsUIModel)
                     {
                         DetailUIModel = new MemoryDetailsUIModel();
                     }
                     CheckAllMemoryItems = false;
                     MemoryItemsPage.Index = 1;
                     await MemoryCommonAction(obj as ExtendMenuInfoVModel);
                 });

            // Moves between pages or changes the sort, then reloads. Page moves are not bounded
            // here; GetFileMenus recomputes Index from the server reply, so Previous on page one
            // sends page index 0 and lands back on page one. A sort click resets to page one,
            // cycles the clicked flag, clears the other three and assigns the clicked one last.
            QueryFileLibsCommand = new RelayCommand(async (obj) =>
            {
                var check = obj.ToString();
                switch (check)
                {
                    case "First":
                        FileLibsPage.Index = 1;
                        break;
                    case "Last":
                        FileLibsPage.Index = FileLibsPage.TotalPages;
                        break;
                    case "Previous":
                        FileLibsPage.Index--;
                        break;
                    case "Next":
                        FileLibsPage.Index++;
                        break;
                    case "isSrcLanguageAsc":
                        FileLibsPage.Index = 1;
                        var isSrcLang = IsSrcLanguageAsc;
                        HandleBoolValue(ref isSrcLang);
                        IsFileMenuCreateTimeAsc = null;
                        IsFileNameAsc = null;
                        IsMemoryCountAsc = null;
                        IsSrcLanguageAsc = isSrcLang;
                        break;
                    case "isCreateTimeAsc":
                        FileLibsPage.Index = 1;
                        var isCreate = IsFileMenuCreateTimeAsc;
                        HandleBoolValue(ref isCreate);
                        IsSrcLanguageAsc = null;
                        IsFileNameAsc = null;
                        IsMemoryCountAsc = null;
                        IsFileMenuCreateTimeAsc = isCreate;
                        break;
                    case "isMemoryCountAsc":
                        FileLibsPage.Index = 1;
                        var isMemory = IsMemoryCountAsc;
                        HandleBoolValue(ref isMemory);
                        IsSrcLanguageAsc = null;
                        IsFileMenuCreateTimeAsc = null;
                        IsFileNameAsc = null;
                        IsMemoryCountAsc = isMemory;
                        break;
                    case "isFileNameAsc":
                        FileLibsPage.Index = 1;
                        var isFileName = IsFileNameAsc;
                        HandleBoolValue(ref isFileName);
                        IsMemoryCountAsc = null;
                        IsSrcLanguageAsc = null;
                        IsFileMenuCreateTimeAsc = null;
                        IsFileNameAsc = isFileName;
                        break;
                    default:
                        break;
                }
                await GetFileMenus();
            });

            // The same paging rules for memory items, with one sort column; the query runs through
            // the async void QueryMemoryItems and is not awaited.
            QueryMemoryItemsCommand = new RelayCommand((obj) =>
            {
                var check = obj.ToString();
                switch (check)
                {
                    case "First":
                        MemoryItemsPage.Index = 1;
                        break;
                    case "Last":
                        MemoryItemsPage.Index = MemoryItemsPage.TotalPages;
                        break;
                    case "Previous":
                        MemoryItemsPage.Index--;
                        break;
                    case "Next":
                        MemoryItemsPage.Index++;
                        break;
                    case "Sort":
                        MemoryItemsPage.Index = 1;
                        var isCreateTime = IsMemoryItemCreateTimeAsc;
                        HandleBoolValue(ref isCreateTime);
                        IsMemoryItemCreateTimeAsc = isCreateTime;
                        break;
                    default:
                        break;
                }
                QueryMemoryItems();
            });
            QueryFileItemsCommand = new RelayCommand(() =>
            {
                SearchLocalFileItemsCommand.Execute("SearchFileItems");
            });
            // The dialog returns whether a file was chosen and its path. The cached memory
            // library's Tag is cast to ulong as the target, so a memory library must be selected.
            // The error callback catches a failure, logs it and shows a message; only success
            // reloads page one of that library, and the import button is re-enabled either way.
            ImportSigleFileToMemoryCommand = new RelayCommand(async () =>
            {

                var dialogBack = LocalClientService.ShowOpenSampleDirectory();
                if (dialogBack.Item1 == true)
                {
                    //Show progressBar
                    ImportFilePercent = 68;
                    CanImportToMemory = false;
                    //Call Server
                    var importSuccessed = true;
                    var request = new
                    {
                        ImportFileId = Guid.NewGuid(),
                        memoryLibId = (ulong)CacheService.Current.MemoryLib.Tag,
                        srcFullPath = dialogBack.Item2
                    };
                    LogRequest("导入文件 ImportMemoryLibAsync", request.ToString());
                    await AsyncExtessions.ExecuteRequestHandleAsync(this,
                        ClientManager.ImportMemoryLibAsync(request.memoryLibId, request.srcFullPath, default(CancellationToken)),
                        "ImportMemoryLibAsync", exception =>
                     {
                         importSuccessed = false;
                         LogResult(" 导入文件 ImportMemoryLibAsync", "Failed!");
                         MessageBase.Info(LanguageManager.Lang.StringError_ImportFileFailed);
                     }, false, false);

                    //query memory items
                    if (importSuccessed)
                    {
                        LogResult("导入文件 ImportMemoryLibAsync", null);
                        MemoryItemsPage.Index = 1;
                        await MemoryCommonAction(CacheService.Current.MemoryLib);
                    }

                    CanImportToMemory = true;
                }
            });
            // Opens the Files folder under the process's current working directory.
            ShowSampleFileCommand = new RelayCommand(() =>
            {
                //Open Disk
                var pathLocal = Path.Combine(System.Environment.CurrentDirectory, "Files");
                LocalClientService.OpenTransletedFile(pathLocal, false);
            });

            ShowNewMemoryCommand = new RelayCommand(() =>
            {
                MessageBase.NotifyCallBack("ShowAddMemory", () => { }, false);
            });

            // Leaving an edit cell without saving switches it back to display; the typed text is
            // not stored.
            LostLeftMemoryItemCommand = new RelayCommand((obj) =>
            {
                var mfModel = obj as MFModel;
                mfModel.IsLeftShowEdit = false;

                mfModel.IsLeftShowDisplay = true;
            });

            LostRightMemoryItemCommand = new RelayCommand((obj) =>
            {
                var mfModel = obj as MFModel;

                mfModel.IsRightShowEdit = false;
                mfModel.IsRightShowDisplay = true;
            });

            // Unchecks the first file-type entry, re-checks the clicked entry only when its
            // FileType is null, and flags the page index as changed.
            FileLibCheckedCommand = new RelayCommand((obj) =>
            {
                FileTypeModels.First().IsChecked = false;
                var md = obj as FileTypeVModel;
                if (md != null && md.FileType is null)
                {
                    md.IsChecked = true;
                }
                FileLibsPage.IsIndexChanged = true;
            });

            // Opens the memory section and closes the file section; the simple menu model gets the
            // wider width and IsMenuDetail true.
            ChangeMemoryMenuCommand = new RelayCommand(() =>
            {
                IsExpand2 = false;
                IsExpand1 = true;
                if (MemoryMenuModel is MemoryMenuSimpleUIModel)
                {
                    MenuWidth = 520;
                    IsMenuDetail = true;
                }
                else
                {
                    MenuWidth = 260;
                    IsMenuDetail = false;
                }
            });

            // Same for the file section, with its own wider width.
            ChangeFileMenuCommand = new RelayCommand(() =>
            {
                IsExpand1 = false;
                IsExpand2 = true;
                if (FileMenuModel is FileMenuSimpleUIModel)
                {
                    MenuWidth = 630;
                    IsMenuDetail = true;
                }
                else
                {
                    MenuWidth = 260;
                    IsMenuDetail = false;
                }
            });
        }

        async Task DeleteFileLibsAction(List<ulong> ids)
        {
            LogRequest("删除文件目录 DeleteFileLibsAsync", string.Join(",", ids));
            await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.DeleteFileLibsAsync(ids),
                "DeleteFileLibsAsync", null, true, true);
            LogResult("删除文件目录 DeleteFileLibsAsync", null);
        }

        /// <summary>
        /// Fire-and-forget wrapper that lets the search start from a void context.
        /// </summary>
        async void LocalQueryFileItems()
        {
            await HandleSearchFileItems();
        }

        /// <summary>
        /// Runs on a thread-pool thread and does nothing when no items have been loaded. With
        /// search text, it keeps rows whose source or target contains the text as a case-sensitive
        /// substring, renumbers them from 1, marks odd zero-based positions, copies Target into
        /// Target2 and tells editors to clear their replace state. Without text, it restores the
        /// whole clone.
        /// </summary>
        Task HandleSearchFileItems()
        {
            return Task.Run(() =>
            {
                if (MainListsFileClone != null && MainListsFileClone.Count != 0)
                {
                    if (!string.IsNullOrEmpty(FileItemsSearchText))
                    {
                        MainListsFile = new ObservableCollection<MFModel>(MainListsFileClone.Where(T => T.Target.Contains(FileItemsSearchText) || T.Source.Contains(FileItemsSearchText)).ToList());
                        // Each iteration writes only its own row, so the parallel loop shares no
                        // items. For example, two matches get Index 1 and 2, and the second gets
                        // IsOdd true.
                        Parallel.For(0, MainListsFile.Count, (T) =>
                        {
                            MainListsFile[T].Index = T + 1;
                            if (T % 2 != 0)
                            {
                                MainListsFile[T].IsOdd = true;
                            }
                            else
                            {
                                MainListsFile[T].IsOdd = false;
                            }
                            MainListsFile[T].Target2 = MainListsFile[T].Target;
                        });
                        MessageBase.Notify("Clear2Replace");

                        FileItems = new AsyncVirtualizingCollection<MFModel>(
                            new FileItemsProvider(MainListsFile), 200);
                    }
                    else
                    {
                        // The restored collection holds the same MFModel objects as the clone, so
                        // the renumbering below also shows through MainListsFile.
                        MainListsFile = new ObservableCollection<MFModel>(MainListsFileClone);
                        Parallel.For(0, MainListsFileClone.Count, (T) =>
                        {
                            MainListsFileClone[T].Index = T + 1;
                            if (T % 2 != 0)
                            {
                                MainListsFileClone[T].IsOdd = true;
                            }
                            else
                            {
                                MainListsFileClone[T].IsOdd = false;
                            }
                            MainListsFileClone[T].Target2 = MainListsFileClone[T].Target;
                        });

                        FileItems = new AsyncVirtualizingCollection<MFModel>(
                            new FileItemsProvider(MainListsFileClone), 200);
                    }
                }
            });
        }

        /// <summary>
        /// Adds a single pair to a memory library, passing the cached file library id as the second
        /// argument; the logged sText is the target text only.
        /// </summary>
        async Task AddNewToMemoryLib(int id, string sText, string tText)
        {
            var memoryItemForAdds = new List<MemoryItemForAdd>()
                {  new MemoryItemForAdd{ SrcContent = sText, TgtContent = tText } };
            var request = new
            {
                domainId = id,
                memoryLibId = CacheService.Current.FileLib.ID,
                sText = string.Join(",", memoryItemForAdds.Select(T=>T.TgtContent))
            };
            LogRequest("更新记忆库句对(单个) AddOrUpdateMemoryItemsAsync", request.ToString());
            await AsyncExtessions.ExecuteRequestAsync(this,
                ClientManager.Proxy.AddOrUpdateMemoryItemsAsync(id, CacheService.Current.FileLib.ID, memoryItemForAdds),
                "AddOrUpdateMemoryItemsAsync", null, true, true);
            LogResult("更新记忆库句对(单个) AddOrUpdateMemoryItemsAsync", null);
        }

        void SetAddFileCount()
        {
        }

        /// <summary>
        /// Collects the checked file rows as pairs. With none checked, it shows a message, hides
        /// the waiting indicator and returns false. Otherwise it sends them without its own error
        /// handling, so the caller's wrapper sees any failure.
        /// </summary>
        async Task<bool> AddNewToMemoryLib(int id)
        {
            var memoryItemForAdds = new List<MemoryItemForAdd>(MainListsFile
                .Where(t => t.IsChecked == true)
                .Select(T => new MemoryItemForAdd { SrcContent = T.Source, TgtContent = T.Target }));

            if (memoryItemForAdds.Count == 0)
            {
                MessageBase.Info(LanguageManager.Lang.StringMsg_SelectNoItems);
                IsShowWaiting = false;
                return false;
            }
            var request = new
            {
                domainId = id,
                memoryLibId = CacheService.Current.FileLib.ID,
                sText = memoryItemForAdds.Count.ToString()
            };
            LogRequest("更新记忆库句对(多个) AddOrUpdateMemoryItemsAsync", request.ToString());
            await ClientManager.Proxy.AddOrUpdateMemoryItemsAsync(id, CacheService.Current.FileLib.ID,
                memoryItemForAdds);
            LogResult("更新记忆库句对(多个) AddOrUpdateMemoryItemsAsync", null);
            return true;
        }

        /// <summary>
        /// Cycles a sort flag: unset or false becomes true, and true becomes false, so repeated
        /// clicks go null, true, false, true.
        /// </summary>
        void HandleBoolValue(ref bool? value)
        {
            if (!value.HasValue)
            {
                value = true;
            }
            else if (!value.Value)
            {
                value = true;
            }
            else
            {
                value = false;
            }
        }

        #region MemoryMenuCommand

        #region Detail
        /// <summary>
        /// Toggles the memory menu between simple and detail views, and going back to simple also
        /// resets the file menu to simple. The AdjustMinWidth payload is 1060 for detail and 870
        /// for simple.
        /// </summary>
        public void HandleChangeMemoryMenu()
        {
            if (MemoryMenuModel is MemoryMenuSimpleUIModel)
            {
                MemoryMenuModel = new MemoryMenuDetailUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 1060);
            }
            else
            {
                FileMenuModel = new FileMenuSimpleUIModel();
                MemoryMenuModel = new MemoryMenuSimpleUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 870);
            }
        }

        /// <summary>
        /// The same toggle for the file menu, which resets the memory menu to simple on the way
        /// back.
        /// </summary>
        public void HandleChangeFileMenu()
        {
            if (FileMenuModel is FileMenuSimpleUIModel)
            {
                FileMenuModel = new FileMenuDetailUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 1060);
            }
            else
            {
                FileMenuModel = new FileMenuSimpleUIModel();
                MemoryMenuModel = new MemoryMenuSimpleUIModel();
                MessageBase.NotifyObject("AdjustMinWidth", 870);
            }
        }

        /// <summary>
        /// 获取剩余词数
        /// </summary>
        /// <returns></returns>
        async Task<UserWord> GetLeftWordsCount()
        {
            // Logs before and after the call; the returned object gives callers both RemainWords
            // and DateDue.
            LogRequest("GetRemainWordsAsync", null);
            var userWord = await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.GetRemainWordsAsync(),
                "GetRemainWordsAsync", null, true, true);
            LogResult("GetRemainWordsAsync", "RemainWords：" + userWord.RemainWords);
            return userWord;
        }

        /// <summary>
        /// 记忆库History标签页的查询
        /// </summary>
        public async void QueryMemoryItems()
        {
            // Re-queries the cached memory library with the current filters and page, so a memory
            // library must be selected.
            await MemoryCommonAction(CacheService.Current.MemoryLib);
        }
        /// <summary>
        /// The loading order matters. Pages and the detail model are set before the menu loaders
        /// check them, FileTypeModels before GetFileMenus reads the checked type, and
        /// MemoryMenuLists before InitDomainModel may fall back to its first entry.
        /// </summary>
        public override async void LoadedAction()
        {
            base.LoadedAction();
            // In a customized build, the first custom file whose path contains LoginLogo becomes
            // the logo.
            if (CacheService.Current.IsCustom)
            {
                if(CacheService.Current.CustomFiles.Any(X=>X.Contains("LoginLogo")))
                    LoginLogo = CacheService.Current.CustomFiles.FirstOrDefault(X => X.Contains("LoginLogo"));
            }
          
            FileLibsPage = new PageInfoVModel { Index = 1, Size = 10 };
            MemoryItemsPage = new PageInfoVModel { Index = 1, Size = 10 };
            // IsShowWithMemory decides which section opens first, and so which library type gets
            // auto-selected.
            if (CacheService.Current.IsShowWithMemory)
            {
                IsExpand1 = true;
                DetailUIModel = new MemoryDetailsUIModel();
            }
            else
            {
                IsExpand2 = true;
                DetailUIModel = new FileDetailsUIModel();
            }
            var userWord = await GetLeftWordsCount();
            var count = userWord.RemainWords;
            RemainWordsCount = count.ToString();
            DueDate = userWord.DateDue == null ? "" : userWord.DateDue.Value.ToString("yyyy-MM-dd") + LanguageManager.Lang.StringLabel_Due;
                
            MemoryMenuHeadModel = new MemoryMenuHeadSimpleUIModel();
            MemoryMenuModel = new MemoryMenuSimpleUIModel();
            FileMenuHeadModel = new FileMenuHeadSimpleUIModel();
            FileMenuModel = new FileMenuSimpleUIModel();
            MemoryMenuLists = new ObservableCollection<ExtendMenuInfoVModel>();

            FileTypeModels = new ObservableCollection<FileTypeVModel>(GetFileTypeModels());
            UserConfiguration userConfiguration =
                UserConfigurationMapper.MapVmodelToEntity(LocalClientService.GetUserConfiguration((Y, K) => Y == CacheService.Current.User.UserName.ToLower()));
            IsDoubleLang = userConfiguration.DoubleLang != DoubleLangEnum.None;
            // Memory menus, then file menus, then language lists and date presets, then domains,
            // then domain types; each call awaits the one before it.
            await GetMemoryMenus();
            await GetFileMenus();
            await GetFlags();
            await InitDomainModel();

            //主菜单和领域设置
            await InitVersionDomains();

        }

        /// <summary>
        /// Loads the language flags, localizes their names and puts an All entry with an empty code
        /// at the top. In the offline version the target list holds just one fixed code with its
        /// localized name; both selections start at the first entry.
        /// </summary>
        async Task GetFlags(string sourceCode = null, string targetCode = null)
        {
            var flags = await LocalClientService.GetAllFlags();
            LocalClientService.FlagInfo4Lang(flags);

            flags.Insert(0, new FlagInfo() { LangCode = "", Name = LanguageManager.Lang.StringCode_All, IsSelected = true });
            LangLists = new ObservableCollection<MenuInfoVModel>(flags.Clone().Select(flag => new MenuInfoVModel { Tag = flag.LangCode, Name = flag.Name, IsChecked = flag.IsSelected }).ToList());

            if (CacheService.Current.IsOffVersion)
            {
                string code = "zs";
                LangLists2 = new ObservableCollection<MenuInfoVModel>(new List<MenuInfoVModel>() { new MenuInfoVModel() { Tag = code, Name = typeof(LangUnit).GetProperties()
                                .FirstOrDefault(T0 => T0.Name == "StringFlags_" + code.ToUpper())
                                .GetValue(LanguageManager.Lang).ToString() , IsChecked = true } });
            }
            else
            {
                LangLists2 = new ObservableCollection<MenuInfoVModel>(flags.Clone().Select(flag => new MenuInfoVModel { Tag = flag.LangCode, Name = flag.Name, IsChecked = flag.IsSelected }).ToList());
            }

            SourceLangCBModel = LangLists.First();
            TargetLangCBModel = LangLists2.First();

            // The first run builds the four date presets. Later runs, such as after a language
            // change, only relabel three of them, so the checked state and ranges survive. Today
            // covers 00:00:00 to 23:59:59 of the current day, Recent7 covers midnight seven days
            // back to the end of today, and Custom starts with today's range and no label.
            if (SearchDates != null)
            {
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.Today).DisplayName = LanguageManager.Lang.StringLabel_Today;
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.All).DisplayName = LanguageManager.Lang.StringLabel_AllTime;
                SearchDates.First(t => t.DateType == Client.MapModels.MemoryDateType.Rencent7).DisplayName = LanguageManager.Lang.StringCode_Recent7;
            }
            else
            {
                SearchDates = new ObservableCollection<SearchDateVModel>()
                {
                    new SearchDateVModel{ DisplayName = LanguageManager.Lang.StringLabel_Today
                        ,IsChecked = false,BeginTime=DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
                        EndTime=DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),DateType=Client.MapModels.MemoryDateType.Today},
                    new SearchDateVModel{DisplayName=LanguageManager.Lang.StringLabel_AllTime,IsChecked=true,DateType=Client.MapModels.MemoryDateType.All },
                    new SearchDateVModel{ DisplayName = LanguageManager.Lang.StringCode_Recent7
                        ,IsChecked = false,BeginTime=DateTime.Parse(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd 00:00:00")),
                        EndTime=DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),DateType=Client.MapModels.MemoryDateType.Rencent7} ,
                    new SearchDateVModel{ DisplayName = ""
                        ,IsChecked = false,BeginTime=DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
                        EndTime=DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),DateType=Client.MapModels.MemoryDateType.Custom}
                };
            }

            //Double Bilingual

            DoubleLangItems = new ObservableCollection<DoubleLangVModel>()
            {
                {new DoubleLangVModel(){DoubleLangEnum=DoubleLangEnum.None,Name=LanguageManager.Lang.StringMenu_EBilingualTypeNone } },
                {new DoubleLangVModel(){DoubleLangEnum=DoubleLangEnum.CrossParagraphAndSourceFirst,Name=LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndSourceFirst } },
                {new DoubleLangVModel(){DoubleLangEnum=DoubleLangEnum.CrossParagraphAndDestinationFirst,Name=LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst } },
                {new DoubleLangVModel(){DoubleLangEnum=DoubleLangEnum.CrossPageAndSourceFirst,Name=LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndSourceFirst } },
                {new DoubleLangVModel(){DoubleLangEnum=DoubleLangEnum.CrossPageAndDestinationFirst,Name=LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndDestinationFirst } }
            };
            // Five layouts are listed; if the cached layout is not among them, no item is
            // preselected.
            if (DoubleLangItems.Any(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum))
            {
                DoubleLangItem = DoubleLangItems.Single(x => x.DoubleLangEnum == CacheService.Current.DoubleLangEnum);
                DoubleLangItem.IsChecked = true;
            }
        }

        List<FileTypeVModel> GetFileTypeModels()
        {
            return LocalClientService.GetFileTypeModels();
        }

        /// <summary>
        /// Loads all memory libraries. A null or empty reply is logged and the method returns,
        /// leaving the previous lists in place.
        /// </summary>
        async Task GetMemoryMenus()
        {
            LogRequest("获取记忆库目录列表 GetMemoryLibsAsync", null);
            var result = await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.GetMemoryLibsAsync(),
                "GetMemoryLibsAsync", null, true, true);
            LogResult("获取记忆库目录列表 GetMemoryLibsAsync", result == null ? "" : string.Join(",", result.Select(T => T.Id.ToString() + "+" + T.Name)));
            if (result == null || !result.Any())
            {
                Log.Info("GetMemoryLibsAsync->no items!");
                return;
            }

            MemoryMenuLists = new ObservableCollection<ExtendMenuInfoVModel>(result.Select(lib => new ExtendMenuInfoVModel
            {
                Tag = lib.Id,
                Name = lib.Name,
                Header = lib.Name,
                MemoryLists = new ObservableCollection<MemoryInfoVModel>(lib.Directions.Select(T =>
                     new MemoryInfoVModel
                     {
                         ItemSource = Enum.GetName(typeof(LanguageType), T.SrcLanguageType),
                         ItemTarget = Enum.GetName(typeof(LanguageType), T.TgtLanguageType),
                         ItemCount = T.Count,
                         ItemTips = typeof(LangUnit).GetProperties()
                                 .FirstOrDefault(T0 => T0.Name == "StringFlags_" + Enum.GetName(typeof(LanguageType), T.SrcLanguageType).ToUpper())
                                 .GetValue(LanguageManager.Lang) + "=>" + typeof(LangUnit).GetProperties()
                                 .FirstOrDefault(T0 => T0.Name == "StringFlags_" + Enum.GetName(typeof(LanguageType), T.TgtLanguageType).ToUpper())
                                 .GetValue(LanguageManager.Lang),
                     }))
            }));

            // In memory detail mode, the cached library stays checked if it still exists, matched
            // by Tag text; when nothing was cached, the first library becomes both cached and
            // checked. In file mode, the memory selection is cleared.
            if (DetailUIModel is MemoryDetailsUIModel)
            {
                //auto set userMemory check
                if (CacheService.Current.MemoryLib == null)
                {
                    CacheService.Current.MemoryLib = MemoryMenuLists.First();
                    MemoryMenuLists.First().IsChecked = true;
                }
                else
                {
                    if (MemoryMenuLists.FirstOrDefault(T => T.Tag.ToString() == CacheService.Current.MemoryLib.Tag.ToString()) != null)
                    {
                        MemoryMenuLists.FirstOrDefault(T =>
                               T.Tag.ToString() ==
                               CacheService.Current.MemoryLib.Tag.ToString()).IsChecked = true;
                    }
                    else
                    {
                        // When the cached library no longer exists it stays in the cache, but the
                        // first library is checked if nothing else is.
                        if (!MemoryMenuLists.Any(T => T.IsChecked))
                        {
                            if (MemoryMenuLists.Any())
                            {
                                MemoryMenuLists.First().IsChecked = true;
                            }
                            else
                            {
                                MainListsMemory.Clear();
                            }
                        }
                    }
                }
            }
            else
            {
                ClearMemoryLibChecked();
            }
        }

        /// <summary>
        /// The type filter comes from the first checked file type. The one-based page index becomes
        /// zero-based, so page 3 asks for index 2, and page 0 also asks for 0.
        /// </summary>
        async Task GetFileMenus()
        {
            if (FileTypeModels.FirstOrDefault(T => T.IsChecked) == null)
            {
                FileLibFileType = null;
            }
            else if (FileTypeModels.FirstOrDefault(T => T.IsChecked).FileType == null)
            {
                FileLibFileType = null;
            }
            else
            {
                FileLibFileType = FileTypeModels.FirstOrDefault(T => T.IsChecked).FileType.ToEnum<Core.Model.FileType>();
            }

            var request = new
            {
                searchText = FileLibSearchText,
                fileType = FileLibFileType,
                pageIndex = FileLibsPage.Index == 0 ? 0 : FileLibsPage.Index - 1,
                pageSize = FileLibsPage.Size
            };

            LogRequest("获取文件目录列表 GetFileLibsAsync"+ request, null);
            var fileLibs = await AsyncExtessions.ExecuteRequestAsync(this,
                ClientManager.Proxy.GetFileLibsAsync(request.searchText, request.fileType, request.pageIndex, request.pageSize, IsFileNameAsc, isSrcLanguageAsc, IsFileMenuCreateTimeAsc, isMemoryCountAsc),
                "GetFileLibsAsync", null, true, true);
            // Each library row gets its creation time converted to local time, its type text, its
            // item count and a tooltip built the same way as in the UpdateLangMenusMF handler.
            LogResult("获取文件目录列表 GetFileLibsAsync" + string.Join(",", fileLibs.Result.Select(T => T.Id.ToString() + "+" + T.Name)), null);
            FileMenuLists = new ObservableCollection<FileInfoVModel>(fileLibs.Result
                                .Select(f =>
                                {
                                    var mo = new FileInfoVModel();
                                    mo.Name = f.Name;
                                    mo.ID = f.Id;
                                    mo.ItemSource = Enum.GetName(typeof(LanguageType), f.SrcLanguageType);
                                    mo.ItemTarget = Enum.GetName(typeof(LanguageType), f.TgtLanguageType);
                                    mo.ItemCount = f.MemoryCount;
                                    mo.JoinTime = TimeZone.CurrentTimeZone.ToLocalTime(Convert.ToDateTime(f.CreateTime.DateTime)).ToString("yyyy-MM-dd HH:mm:ss");
                                    mo.FileType = f.FileType.ToString();
                                    mo.ExportPercent = 0;
                                    mo.ItemTips = typeof(LangUnit).GetProperties()
                                        .FirstOrDefault(T0 => T0.Name == "StringFlags_" + Enum.GetName(typeof(LanguageType), f.SrcLanguageType).ToUpper())
                                        .GetValue(LanguageManager.Lang) + "=>" + typeof(LangUnit).GetProperties()
                                        .FirstOrDefault(T0 => T0.Name == "StringFlags_" + Enum.GetName(typeof(LanguageType), f.TgtLanguageType).ToUpper())
                                        .GetValue(LanguageManager.Lang);
                                    return mo;
                                }));

            // TotalPages rounds up: 25 libraries with size 10 give 25 / 10 = 2 with remainder 5,
            // so 3 pages. Index becomes 0 when nothing was found, and otherwise the requested page
            // plus one.
            FileLibsPage.TotalCount = fileLibs.TotalCount;
            FileLibsPage.TotalPages = FileLibsPage.TotalCount % FileLibsPage.Size == 0 ? FileLibsPage.TotalCount / FileLibsPage.Size : (FileLibsPage.TotalCount / FileLibsPage.Size) + 1;
            FileLibsPage.Index = fileLibs.TotalCount == 0 ? 0 : (request.pageIndex + 1);

            // In file mode, the first library is checked and cached when none is checked; in
            // memory mode, the file selection is cleared. An empty page clears the shown items and
            // rebuilds an empty virtualized view.
            if (FileMenuLists.Count > 0)
            {
                if (DetailUIModel is FileDetailsUIModel)
                {
                    //auto set userMemory check
                    if (!FileMenuLists.Any(T=>T.IsChecked))
                    {
                        FileMenuLists.First().IsChecked = true;
                        CacheService.Current.FileLib = FileMenuLists.First();
                    }
                }
                else
                {
                    ClearFileLibChecked();
                }
            }
            else
            {
                if (MainListsFile != null)
                {
                    MainListsFile.Clear();
                    FileItems = new AsyncVirtualizingCollection<MFModel>(
                       new Components.ItemsProvider.FileItemsProvider(MainListsFile.ToList()), 200);
                }
            }
        }

        /// <summary>
        /// Unchecks the first checked library and clears the cached one; any other checked rows
        /// stay checked.
        /// </summary>
        void ClearFileLibChecked()
        {
            if (FileMenuLists != null)
            {
                if (FileMenuLists.Any(T => T.IsChecked))
                {
                    FileMenuLists.First(T => T.IsChecked).IsChecked = false;
                    CacheService.Current.FileLib = null;
                }
            }
        }

        /// <summary>
        /// Expects MemoryMenuLists to be non-null, which LoadedAction sets up before any loader
        /// runs.
        /// </summary>
        void ClearMemoryLibChecked()
        {
            if (MemoryMenuLists.Any(T => T.IsChecked))
            {
                MemoryMenuLists.First(T => T.IsChecked).IsChecked = false;
                CacheService.Current.MemoryLib = null;
            }
        }

        /// <summary>
        /// 调用记忆库那边的接口
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        async Task<bool> MemoryCommonAction(ExtendMenuInfoVModel item)
        {
            // The date range comes from the checked SearchDates entry, so once SearchDates exists
            // one entry must be checked; before GetFlags creates it, no date filter is sent.
            DateTime? beginTime = default;
            DateTime? endTime = default;
            if (SearchDates != null)
            {
                var vm = SearchDates.First(X => X.IsChecked);
                beginTime = vm.BeginTime;
                endTime = vm.EndTime;
            }

            //Memory request
            var request = new
            {
                memoryLibId = (ulong)item.Tag,
                searchText = MemoryItemsSearchText,
                srcLanguageType = SourceLangCBModel != null && !string.IsNullOrEmpty(SourceLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), SourceLangCBModel.Tag.ToString()) : null,
                tgtLanguageType = TargetLangCBModel != null && !string.IsNullOrEmpty(TargetLangCBModel.Tag.ToString()) ? (LanguageType?)Enum.Parse(typeof(LanguageType), TargetLangCBModel.Tag.ToString()) : null,
                dateFrom = beginTime,
                dateTo = endTime,
                pageIndex = MemoryItemsPage.Index == 0 ? 0 : MemoryItemsPage.Index - 1,
                pageSize = MemoryItemsPage.Size,
                isCreateTimeAsc = IsMemoryItemCreateTimeAsc
            };
            // The language filters come from the Tag codes of the selected entries, parsed into
            // LanguageType; an empty code or no selection sends null, which means no filter.
            LogRequest("获取记忆库数据 GetMemoryItemsAsync", request.ToString());
            var preMemoryItems = await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.GetMemoryItemsAsync(
               request.memoryLibId, request.searchText, request.srcLanguageType,
               request.tgtLanguageType, request.dateFrom, request.dateTo, request.pageIndex, request.pageSize, request.isCreateTimeAsc),
               "GetMemoryItemsAsync", null, true, true);
            LogResult("获取记忆库数据 GetMemoryItemsAsync" + string.Join(",", preMemoryItems.Result.Select(T => " " + T.Id)), null);
            // Each row gets a flag image path built from the language enum names and a creation
            // time converted to local time.
            MainListsMemory = new ObservableCollection<MFModel>(preMemoryItems.Result.Select(T => new MFModel
            {
                Source = T.SrcContent,
                Target = T.TgtContent,
                SourceFlag = "/Client.Common;component/Images/Flags/" + Enum.GetName(typeof(LanguageType), T.SrcLanguageType) + "_selected.png",
                TargetFlag = "/Client.Common;component/Images/Flags/" + Enum.GetName(typeof(LanguageType), T.TgtLanguageType) + "_selected.png",
                Time = TimeZone.CurrentTimeZone.ToLocalTime(Convert.ToDateTime(T.CreateTime.DateTime)).ToString("yyyy-MM-dd HH:mm:ss"),
                Id = T.Id,
                LeftName = Enum.GetName(typeof(LanguageType), T.SrcLanguageType),
                RightName = Enum.GetName(typeof(LanguageType), T.TgtLanguageType),
            }));
            // Numbers the rows from 1 and marks odd zero-based positions; each row's position is
            // found with IndexOf.
            MainListsMemory.ToList().ForEach(T => { T.Index = MainListsMemory.IndexOf(T) + 1; if ((MainListsMemory.IndexOf(T) % 2) != 0) { T.IsOdd = true; } });


            // TotalPages and Index follow the same rules as in GetFileMenus. The library is cached
            // only at the end, so if an exception interrupts the query, the previous selection
            // stays in the cache.
            MemoryItemsPage.TotalCount = preMemoryItems.TotalCount;
            MemoryItemsPage.TotalPages = MemoryItemsPage.TotalCount % MemoryItemsPage.Size == 0 ? MemoryItemsPage.TotalCount / MemoryItemsPage.Size : (MemoryItemsPage.TotalCount / MemoryItemsPage.Size) + 1;
            MemoryItemsPage.Index = preMemoryItems.TotalCount == 0 ? 0 : request.pageIndex + 1;
            CacheService.Current.MemoryLib = item;
            return true;
        }

        /// <summary>
        /// 调用历史文件那边的接口
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        async Task<bool> FileCommonAction(FileInfoVModel item)
        {
            // Loads every item of the file library at once, without paging; Info holds the engine
            // type.
            LogRequest("获取历史文件数据 GetFileItemsAsync", item.ID.ToString());
            var fileItems = await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.GetFileItemsAsync(item.ID),
                "GetFileItemsAsync", null, true, true);
            LogResult("获取历史文件数据 GetFileItemsAsync", "Count :" + fileItems.Count);

            MainListsFile = new ObservableCollection<MFModel>(fileItems
                .Select(T => new MFModel
                {
                    Info = T.EngineType.ToString(),
                    Source = T.SrcContent,
                    Target = T.TgtContent,
                    Id = T.Id
                }));

            // Numbers rows from 1 and marks odd positions in parallel; each iteration touches only
            // its own row.
            Parallel.For(0, MainListsFile.Count, (T) =>
            {
                MainListsFile[T].Index = T + 1;
                if (T % 2 != 0)
                {
                    MainListsFile[T].IsOdd = true;
                }
                MainListsFile[T].Target2 = MainListsFile[T].Target;
            });

            // The cache is updated before the name notifications, because both name getters read
            // it. The clone taken afterwards is the base for later text searches.
            CacheService.Current.FileLib = item;
            RaisePropertyChanged("FileItemSourceName");
            RaisePropertyChanged("FileItemTargetName");

            MainListsFileClone = MainListsFile.ToList().Clone();
            FileItems = new AsyncVirtualizingCollection<MFModel>(
                        new FileItemsProvider(MainListsFile.ToList()), 200);
            return true;

        }
        #endregion
        #region Sync command handle
        /// <summary>
        /// Public so other code can push edited file items; logs the ids before and after the
        /// update.
        /// </summary>
        public async Task SaveFileItemAction(List<UpdateFileItem> saveList)
        {
            LogRequest("更新文件句对 UpdateFileItemsAsync", string.Join(",", saveList.Select(T => T.Id)));
            await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.UpdateFileItemsAsync(saveList),
                "UpdateFileItemsAsync", null, true, true);
            LogResult("更新文件句对 UpdateFileItemsAsync", string.Join(",", saveList.Select(T => T.Id)));
        }

        /// <summary>
        /// Deletes memory items by id through the shared request wrapper, logging before and after.
        /// </summary>
        async Task DeleteMemoryItemsAction(List<ulong> ids)
        {
            LogRequest("删除记忆库句对 DeleteMemoryItemsAsync", string.Join(",", ids));
            await AsyncExtessions.ExecuteRequestAsync(this, ClientManager.Proxy.DeleteMemoryItemsAsync(ids),
                "DeleteMemoryItemsAsync", null, true, true);
            LogResult("删除记忆库句对 DeleteMemoryItemsAsync", string.Join(",", ids));
        }
        public override void UnLoadedAction()
        {
            base.UnLoadedAction();
        }
        #endregion
        #endregion

        public async Task InitVersionDomains()
        {
            await InitDomainModels();
        }

        /// <summary>
        /// Runs only for the Pro domain type. Each item's command ignores a repeated click, moves
        /// the check mark, stores the choice locally and on the server, then reloads the memory
        /// menus and the domain selection. A null or empty reply throws an exception.
        /// </summary>
        async Task InitDomainModels()
        {
            if(CacheService.Current.DomainType != "Pro")
            {
                return;
            }
            var items = await ClientManager.GetUserDomainTypesAsync();
            if(items != null && items.Any())
            {
                DomainModels2 = new ObservableCollection<MenuInfoVModel>
                    (items.Select(x => new MenuInfoVModel() { Name = x.Content ,ID = x.EnumValue,Tag = x.Code,ActionCommand =new RelayCommand(async obj => {
                    if(DomainCBModel2 == obj as MenuInfoVModel)
                    {
                        return;
                    }
                    DomainCBModel2 = obj as MenuInfoVModel;
                        DomainModels2.Where(X => X.IsChecked).ToList().ForEach(X => X.IsChecked = false);
                        DomainCBModel2.IsChecked = true;
                    await UpdateDomainTypeLocal(DomainCBModel2.Tag.ToString(),DomainCBModel2.ID);
                    await GetMemoryMenus();
                    await InitDomainModel();
                }) }));
                // The starting selection is the item whose Tag equals the stored
                // CurrentProVersion; with no match, nothing is checked.
                DomainCBModel2 = DomainModels2.FirstOrDefault(X => X.Tag.ToString() == LocalClientService.GetDicStrsTableData("CurrentProVersion"));
                if (DomainCBModel2 != null)
                {
                    DomainCBModel2.IsChecked = true;
                }
            }
            else
            {
                throw new Exception("No DomainType Items!");
            }
        }

        /// <summary>
        /// Saves the choice locally before telling the server.
        /// </summary>
        async Task UpdateDomainTypeLocal(string domaintypeversion,int id)
        {
            LocalClientService.SetDicStrsTableData("CurrentProVersion", domaintypeversion);
            await ClientManager.SetUserCurrentDomainTypeAsync(id);
        }

        /// <summary>
        /// Reads the domain type from the stored configuration of the current user.
        /// </summary>
        string GetCurrentProDomainVersion()
        {
            var uc = UserConfigurationMapper.MapVmodelToEntity(LocalClientService.GetUserConfiguration((y, k) => y == CacheService.Current.User.UserName.ToLower()));
            return uc.DomainType;
        }

        /// <summary>
        /// Refreshes the local domain store first, then reads and maps it.
        /// </summary>
        async Task<List<MenuInfo>> GetDomains()
        {
            await LocalClientService.GetAllDomains();
            var models = await LocalClientService.GetDomains();
            return models.Select(t => MenuInfoMapper.MapVmodelToEntity(t)).ToList();
        }

        /// <summary>
        /// Chooses the active domain. With no stored choice (id 0), it falls back to the first
        /// memory library's id and name. Otherwise it scans the entries: one with no children
        /// matches on its own id, and one with children matches among them. For example, entries A
        /// (no children, id 3) and B (children 5 and 6) with stored id 6 give child 6.
        /// </summary>
        async Task InitDomainModel()
        {
            DomainCBModel = new MenuInfoVModel();
            var models = await GetDomains();
            DomainModels = new ObservableCollection<MenuInfoVModel>(models.Select(X => MenuInfoMapper.MapEntityToVModel(X)));
            var selectedDomainID = await LocalClientService.GetUserDomainVersion(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType);
            if (selectedDomainID == 0)
            {
                if (MemoryMenuLists.Any())
                    DomainCBModel = new MenuInfoVModel { ID = Convert.ToInt32(MemoryMenuLists[0].Tag), Name = MemoryMenuLists[0].Name };
                DomainCBModel.IsChecked = true;
            }
            else
            {
                for (int i = 0; i < models.Count; i++)
                {
                    if (models[i].Items.Count == 0)
                    {
                        if (models[i].ID != selectedDomainID)
                        {
                            continue;
                        }
                        DomainCBModel = MenuInfoMapper.MapEntityToVModel(models[i]);
                        DomainCBModel.IsChecked = true;
                        break;
                    }
                    if (models[i].Items.Any(t => t.ID == selectedDomainID))
                    {
                        DomainCBModel = MenuInfoMapper.MapEntityToVModel(models[i].Items.First(t => t.ID == selectedDomainID));
                        DomainCBModel.IsChecked = true;
                        break;
                    }
                }
            }
            DomainCBModels = new CBViewModel(models.Select(T => MenuInfoMapper.MapEntityToVModel(T)).ToList(), "Menu");
            // If nothing was found, including when the fallback had no memory libraries, the first
            // leaf is used: childless top-level entries first, then all children, so in the
            // example above that is A. At least one domain must exist.
            if (string.IsNullOrEmpty(DomainCBModel.Name))
            {
                var allDomains = models.Where(x => !x.Items.Any()).Concat(models.SelectMany(X => X.Items)).ToList();
                DomainCBModel = MenuInfoMapper.MapEntityToVModel(allDomains.First());
            }
        }
    }
}

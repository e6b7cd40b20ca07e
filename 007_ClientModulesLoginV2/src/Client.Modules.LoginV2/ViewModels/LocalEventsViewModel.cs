/*
 * Lists the current user's local translate and export records from the "Table_OpenTranslatedFiles"
 * store and keeps them in step with running jobs. Records are read a page at a time through
 * LocalClientService and filtered by search text, date range, source and target file type, status
 * and record type, using filter lists whose first entry means "all" and whose first checked entry
 * is the active choice. Message handlers registered in InitAggs change rows of MainLists in place
 * as jobs start, progress, succeed, fail or are cancelled. Commands open files, show stored errors
 * and delete rows, records and output files, and most of them then re-run QueryItemsCommand. The
 * constructor's order matters: commands and filter lists must exist before LoadData runs the first
 * query.
 */
namespace Client.Modules.LoginV2.ViewModels {
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Windows.Input;

	using Client.Common.Base;
	using Client.Common.ViewModel;
	using Client.EntityModels.Login;
	using Client.MapModels;
	using MemoryDateType = Client.MapModels.MemoryDateType;
	using Client.Modules.Components.ViewModels;
	using Client.Service.LocalService;
	using Client.Service.StaticService;
	using Client.Service.WcfService;
	using Core.Model;

	/// <summary>
	/// 本地翻译记录ViewModel
	/// </summary>
	public class LocalEventsViewModel : ViewModelBase {
		#region ItemsSearch
		#region ItemsPage
		/// <summary>
		/// Paging state that QueryItemsCommand writes after each query. Index is 1-based for
		/// display and set to 0 when nothing matches; Size, TotalCount and TotalPages describe the
		/// filtered result.
		/// </summary>
		private PageInfoVModel _ItemsPage = new PageInfoVModel();
		/// <summary>
		/// 文件翻译记录分页项
		/// </summary>
		public PageInfoVModel ItemsPage {
			get { return _ItemsPage; }
			set {
				_ItemsPage = value;
				RaisePropertyChanged("ItemsPage");
			}
		}
		#endregion

		#region PageSizeList
		/// <summary>
		/// Rebuilt by InitPages on every language change, with keys 10, 20, 50 and 100 and
		/// localized labels.
		/// </summary>
		private ObservableCollection<KeyValueModel<int, string>> _PageSizeList;
		/// <summary>
		/// 翻译文件每页大小列表
		/// </summary>
		public ObservableCollection<KeyValueModel<int, string>> PageSizeList {
			get { return _PageSizeList; }
			set {
				_PageSizeList = value;
				RaisePropertyChanged("PageSizeList");
			}
		}
		#endregion

		#region PageSize
		/// <summary>
		/// The chosen page size. Its Key is copied into ItemsPage.Size on each query, and while it
		/// is null QueryItemsCommand does nothing.
		/// </summary>
		private KeyValueModel<int, string> _PageSize;
		/// <summary>
		/// 翻译文件每页大小
		/// </summary>
		public KeyValueModel<int, string> PageSize {
			get { return _PageSize; }
			set {
				_PageSize = value;
				RaisePropertyChanged("PageSize");
			}
		}
		#endregion

		#region MainLists
		/// <summary>
		/// Rows of the current page. QueryItemsCommand replaces the whole collection, while the
		/// message handlers and the delete commands change or remove single rows inside it.
		/// </summary>
		private ObservableCollection<LocalTransModel> _MainLists;
		/// <summary>
		/// 本地翻译记录
		/// </summary>
		public ObservableCollection<LocalTransModel> MainLists {
			get { return _MainLists; }
			set {
				_MainLists = value;
				RaisePropertyChanged("MainLists");
			}
		}
		#endregion

		#region IsCheckedItemsAll

		/// <summary>
		/// Select-all flag. QueryItemsCommand sets it to false after every load, which also
		/// unchecks every freshly built row.
		/// </summary>
		private bool _IsCheckeditemsAll;
		/// <summary>
		/// 全选标记
		/// </summary>
		public bool IsCheckedItemsAll {
			get { return _IsCheckeditemsAll; }
			set {
				_IsCheckeditemsAll = value;
				RaisePropertyChanged("IsCheckedItemsAll");
				// Pushes the value to every row. This needs MainLists to be non-null, which
				// LoadData ensures before the first query can run.
				MainLists.ToList().ForEach(m => m.IsChecked = value);
			}
		}
		#endregion

		#region ItemsSearchText

		/// <summary>
		/// Matched as a lowercase substring of either the source or the target path. A null or
		/// empty value becomes "", which every string contains, so nothing is filtered out.
		/// </summary>
		private string _ItemsSearchText;
		/// <summary>
		/// 搜索文本
		/// </summary>
		public string ItemsSearchText {
			get { return _ItemsSearchText; }
			set {
				_ItemsSearchText = value;
				RaisePropertyChanged("ItemsSearchText");
			}
		}
		#endregion

		#region SearchDates

		/// <summary>
		/// Date filter. The first checked entry supplies BeginTime and EndTime, and the date test
		/// is used only when both are non-null.
		/// </summary>
		private ObservableCollection<SearchDateVModel> _SearchDateVModels;
		/// <summary>
		/// 搜索日期项
		/// </summary>
		public ObservableCollection<SearchDateVModel> SearchDates {
			get { return _SearchDateVModels; }
			set {
				_SearchDateVModels = value;
				RaisePropertyChanged("SearchDates");
			}
		}
		#endregion

		#region FileTypeModels

		/// <summary>
		/// Source file type filter. Index 0 means all types, and any other entry's FileType text is
		/// tested against the source file's extension.
		/// </summary>
		private ObservableCollection<FileTypeVModel> _FileTypeModels;
		/// <summary>
		/// 源文件类型列表
		/// </summary>
		public ObservableCollection<FileTypeVModel> FileTypeModels {
			get { return _FileTypeModels; }
			set {
				_FileTypeModels = value;
				RaisePropertyChanged("FileTypeModels");
			}
		}
		#endregion

		#region FileTypeModels0

		/// <summary>
		/// Target file type filter. It follows the same index-0 rule but has no image entry, so
		/// from index 1 on its entries sit one position earlier than in FileTypeModels.
		/// </summary>
		private ObservableCollection<FileTypeVModel> _FileTypeModels0;
		/// <summary>
		/// 目标文件类型列表
		/// </summary>
		public ObservableCollection<FileTypeVModel> FileTypeModels0 {
			get { return _FileTypeModels0; }
			set {
				_FileTypeModels0 = value;
				RaisePropertyChanged("FileTypeModels0");
			}
		}
		#endregion

		#region Status

		/// <summary>
		/// Status filter. Any entry other than the first is matched by comparing its Name,
		/// case-insensitively, with the record's Tag.
		/// </summary>
		private ObservableCollection<FileTypeVModel> _Status;
		/// <summary>
		/// 本地状态列表
		/// </summary>
		public ObservableCollection<FileTypeVModel> Status {
			get { return _Status; }
			set {
				_Status = value;
				RaisePropertyChanged("Status");
			}
		}
		#endregion

		/// <summary>
		/// 显示转换失败信息命令
		/// </summary>
		public RelayCommand ShowFailedInfoCommand { get; set; }

		/// <summary>
		/// 查询项命令
		/// </summary>
		public RelayCommand QueryItemsCommand { get; set; }

		/// <summary>
		/// 删除项命令
		/// </summary>
		public RelayCommand DeleteItemCommand { get; set; }

		/// <summary>
		/// 删除全部命令
		/// </summary>
		public RelayCommand DeleteItemsCommand { get; set; }


		/// <summary>
		/// 清空本地翻译数据命令
		/// </summary>
		public RelayCommand ClearLocalTransDataCommand { get; set; }

		/// <summary>
		/// 打开文件命令
		/// </summary>
		public RelayCommand OpenFileCommand { get; set; }

		/// <summary>
		/// 打开文件位置命令
		/// </summary>
		public RelayCommand OpenFileLocationCommand { get; set; }
		#endregion

		/// <summary>
		/// 是否更新创建时间升降序排序
		/// </summary>
		private bool _isTimeAsc = true;

		/// <summary>
		/// 是否更新时间升降序排序
		/// </summary>
		public bool IsTimeAsc {
			get { return _isTimeAsc; }
			set {
				_isTimeAsc = value;
				RaisePropertyChanged("IsTimeAsc");
			}
		}

		/// <summary>
		/// Used for reading, counting and deleting records in the table, and for opening, testing
		/// and deleting files.
		/// </summary>
		public LocalClientService LocalClientService = new LocalClientService();

		/// <summary>
		/// 本地事件ViewModel构造器
		/// </summary>
		public LocalEventsViewModel(string type) {
			// Must be set before InitUILang, because InitItemsSearch selects the LocalType whose
			// Key equals it. Only null, "Translate" or "Export" match; any other value makes First
			// throw.
			LocalTypeString = type;
			// The handlers are only registered here. InitCommand and InitUILang must both run
			// before LoadData, since LoadData executes QueryItemsCommand, which reads PageSize and
			// every filter list.
			InitAggs();
			InitCommand();
			InitUILang();
			LoadData();
		}

		/// <summary>
		/// 绑定消息事件
		/// </summary>
		public override void InitAggs() {
			base.InitAggs();
			//当从menu菜单的Delete命令删除的时候
			MessageReceiver.MessageReceive(this, "UpdateFromMenuDelete", (Arg) => {
				// Re-queries the page being shown. The int index goes through the default case of
				// the query switch; an index of 0 (no records) still requests the first page.
				QueryItemsCommand.Execute(ItemsPage.Index);
				CommandManager.InvalidateRequerySuggested();
			});
			//当翻译失败的时候或者取消翻译的时候更新数据库表
			MessageReceiver.MessageReceive(this, "CancelOrFailedLocalEvent", (Arg) => {
				// The payload holds the event model, a job kind and the record index. The kind
				// becomes the in-progress Tag the row should still carry, so only a row that is
				// still Translating or Exporting is reset with the event's new Tag and Time.
				var paras = ((LocalEventModel, string Tag, long)) Arg;
				string tag = paras.Tag == "Translate" ? "Translating" : "Exporting";
				var data = MainLists.FirstOrDefault(T => T.Tag == tag && T.Index == paras.Item3);
				if (data != null) {
					data.Tag = paras.Item1.Tag;
					data.Percent = 0;
					data.Time = paras.Item1.Time;
				}
				CommandManager.InvalidateRequerySuggested();
			});
			//当PDF本地翻译的时候触发事件
			MessageReceiver.MessageReceive(this, "UpdateLocalTranslatePercent", (Arg) => {
				// The percent arrives as text and is parsed with double.Parse under the current
				// culture; text that is not a number throws. Only a row that is still in its
				// in-progress state is updated.
				var para = ((LocalEventModel LocalEventModel, string Percent)) Arg;
				string tag = para.LocalEventModel.EventType == "Translate" ? "Translating" : "Exporting";
				var data = MainLists.FirstOrDefault(T => T.Tag == tag && T.Index == para.LocalEventModel.Index);
				if (data != null) {
					data.Percent = double.Parse(para.Percent);
				}
				CommandManager.InvalidateRequerySuggested();
			});
			//当翻译开始时候向表中插入数据对象
			MessageReceiver.MessageReceive(this, "UpdateLocalEventsWhenOpStart", (Arg) => {
				// Builds a row for a job that has just started. Info is JSON holding Source and
				// Target paths and is read once for each field. The row is inserted at index 0, so
				// it shows at the top whatever the sort order or page.
				var data = ((LocalEventModel LocalEventModel, string ClientName)) Arg;
				var RealData = data.LocalEventModel;
				var local = new LocalTransModel {
					Index = RealData.Index,
					Source = JsonHelper.DeserializeAnonymousType(RealData.Info, new { Source = "", Target = "" }).Source,
					Target = JsonHelper.DeserializeAnonymousType(RealData.Info, new { Source = "", Target = "" }).Target,
					Time = RealData.Time,
					Tag = RealData.Tag,
					Name = CacheService.Current.User.UserName,
					EventType = RealData.EventType
				};
				// Export rows count as having a source without any disk check; other rows need the
				// source file to exist.
				if (local.EventType == "Export" || File.Exists(local.Source)) {
					local.IsSourceExists = true;
				}
				MainLists.Insert(0, local);
				CommandManager.InvalidateRequerySuggested();
			});
			//当翻译完成功的时候更新数据库表
			MessageReceiver.MessageReceive(this, "UpdateLocalEventsWhenTranslateSuccessed", (Arg) => {
				var tag = ((string Tag, string Target, long index)) Arg;
				// Takes the newest stored record, by Time, with this index for the current user,
				// comparing user names without regard to case. The record must already be stored,
				// because its Index is read on the next line.
				LocalEventModel data = LocalClientService.FindDatas<long, LocalEventModel>("Table_OpenTranslatedFiles",
					(Y, K) => K.Index == tag.index && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()
				).OrderByDescending(T => T.Time).FirstOrDefault();
				// The row is found by the in-progress tag sent in the message. It is then marked
				// Successed, its progress is cleared, it takes the target path from the message,
				// and both existence flags are checked again on disk.
				var myData = MainLists.FirstOrDefault(T => T.Tag == tag.Tag && T.Index == data.Index);
				if (myData != null) {
					myData.Tag = "Successed";
					myData.Percent = 0;
					myData.Time = data.Time;
					myData.Target = tag.Target;
					myData.IsSourceExists = myData.EventType == "Export" || File.Exists(myData.Source);
					myData.IsTargetExists = File.Exists(myData.Target);
				}
				CommandManager.InvalidateRequerySuggested();
			});
			//设置翻译状态
			MessageReceiver.MessageReceive(this, "SetTransStatus", (Arg) => {
				// Picks the current user's Translating row with the greatest Time and resets its
				// SplitCount. Time is a string here, so the ordering is by string.
				var data = MainLists.Where(T => T.Tag == "Translating" && T.Name.ToLower() == CacheService.Current.User.UserName.ToLower()).OrderByDescending(T => T.Time).FirstOrDefault();
				if (data != null) data.SplitCount = 0;
				CommandManager.InvalidateRequerySuggested();
			});
			MessageReceiver.MessageReceive(this, "InitItemsSearch", (Arg) => {
				// While the flag is true, QueryItemsCommand returns at once, so queries set off by
				// the lists being replaced are skipped. InitPages clears the flag at its end, and
				// the true parameter makes InitItemsSearch keep the chosen record type.
				isChangedLang = true;
				InitUILang(isChangedLang);
				CommandManager.InvalidateRequerySuggested();
			});
		}

		/// <summary>
		/// The first call builds the page-size, date, record-type, file-type and status lists.
		/// Later calls relabel the existing date, file-type and status entries in place so their
		/// checked state remains, while the page-size and record-type lists are rebuilt.
		/// </summary>
		public void InitUILang(bool isChangLang = false) {
			InitPages();
			InitItemsSearch(isChangLang);
			InitListTypes();
		}
		/// <summary>
		/// 加载数据源
		/// </summary>
		private void LoadData() {
			// Starts with an empty list so that the handlers and IsCheckedItemsAll always have one
			// to work on. The first query runs only if the table holds any record at all, whoever
			// the user; otherwise ItemsPage stays at its defaults.
			MainLists = new ObservableCollection<LocalTransModel>();
			//加载本地存储数据
			if (LocalClientService.DataCount<long, LocalEventModel>("Table_OpenTranslatedFiles", (long y, LocalEventModel k) => true) != 0)
				QueryItemsCommand.Execute("First");
		}

		#region LocalTypes

		private ObservableCollection<KeyValueModel<string, string>> _LocalTypes;
		/// <summary>
		/// 本地记录类型列表
		/// </summary>
		public ObservableCollection<KeyValueModel<string, string>> LocalTypes {
			get { return _LocalTypes; }
			set {
				_LocalTypes = value;
				RaisePropertyChanged("LocalTypes");
			}
		}
		#endregion

		#region LocalType

		private KeyValueModel<string, string> _LocalType;

		/// <summary>
		/// 本地记录类型
		/// </summary>
		public KeyValueModel<string, string> LocalType {
			get { return _LocalType; }
			set {
				_LocalType = value;
				RaisePropertyChanged("LocalType");
			}
		}
		#endregion

		/// <summary>
		/// 重置筛选条件
		/// </summary>
		public void ResetItemsSearch() {
			// Checks the first entry of each type and status list and the second date entry,
			// AllTime. Because the queries use the first checked entry, checking index 0 selects
			// "all" even if another entry stays checked. No query is run here.
			ItemsSearchText = null;
			LocalType = LocalTypes.First();
			FileTypeModels.First().IsChecked = true;
			FileTypeModels0.First().IsChecked = true;
			Status.First().IsChecked = true;
			SearchDates.Skip(1).First().IsChecked = true;
		}

		#region Commands
		/// <summary>
		/// 初始化命令
		/// </summary>
		private void InitCommand() {
			//打开文件命令
			OpenFileCommand = new RelayCommand(obj => {
				// The parameter is a file path. If the file exists it is opened (false here, true
				// in OpenFileLocationCommand), and every row whose source or target equals the
				// path exactly is marked as existing. If it does not exist, the user is told and
				// those rows are marked missing.
				string fileName = obj.ToString();
				if (File.Exists(fileName)) {
					LocalClientService.OpenTransletedFile(obj.ToString(), false);
					//查询出对应文件就设置为存在状态
					MainLists.Where(T => T.Source == fileName && !T.IsSourceExists).ToList().ForEach(T => T.IsSourceExists = true);
					MainLists.Where(T => T.Target == fileName && !T.IsTargetExists).ToList().ForEach(T => T.IsTargetExists = true);
				} else {
					MessageBase.Info(Client.Basic.LanguageManager.Lang.StringLabel_FileHasNotExists);
					MainLists.Where(T => T.Source == fileName && T.IsSourceExists).ToList().ForEach(T => T.IsSourceExists = false);
					MainLists.Where(T => T.Target == fileName && T.IsTargetExists).ToList().ForEach(T => T.IsTargetExists = false);
				}
			});

			//打开文件位置
			OpenFileLocationCommand = new RelayCommand(obj => {
				// Passes true to OpenTransletedFile, unlike OpenFileCommand, and does not touch
				// the rows' existence flags.
				if (File.Exists(obj.ToString())) {
					LocalClientService.OpenTransletedFile(obj.ToString(), true);
				} else {
					MessageBase.Info(Client.Basic.LanguageManager.Lang.StringLabel_FileHasNotExists);
				}
			});

			//显示错误信息
			ShowFailedInfoCommand = new RelayCommand((obj) => {
				// Acts only on Failed rows. It shows the stored ErrorInfo of the record whose key
				// equals the row's Index, or the row's Tag when no record is found.
				var model = obj as LocalTransModel;
				if (model != null && model.Tag == "Failed") {
					var data = LocalClientService.FindData<long, LocalEventModel>("Table_OpenTranslatedFiles", (x, y) => x == model.Index);
					if (data != null) MessageBase.Info(data.ErrorInfo);
					else MessageBase.Info(model.Tag);
				}
			});

			ClearLocalTransDataCommand = new RelayCommand(() => {
				// Deletes the whole table with no user filter, empties the list, then sends
				// "UpdateOpenPath" with an empty string.
				STSHelper.DeleteTable("Table_OpenTranslatedFiles");
				MainLists.Clear();
				MessageBase.Notify("UpdateOpenPath", "");
			});
			//删除所选项命令
			DeleteItemCommand = new RelayCommand(async (obj) => {
				// For a Successed row the target file deletion is awaited first, and the record
				// and row are removed whatever that returns. Other rows only lose the record and
				// the row. Either way the first page is then reloaded.
				var TransModel = obj as LocalTransModel;
				if (TransModel != null) {
					if (TransModel.Tag == "Successed") {
						await LocalClientService.TryDeleteFile(TransModel.Target);
						LocalClientService.DeleteData<long, LocalEventModel>("Table_OpenTranslatedFiles", TransModel.Index);
						MainLists.Remove(TransModel);
					} else {
						LocalClientService.DeleteData<long, LocalEventModel>("Table_OpenTranslatedFiles", TransModel.Index);
						MainLists.Remove(TransModel);
					}
				}
				QueryItemsCommand.Execute("First");
				MessageBase.Notify("UpdateOpenPath", "");
			}, (obj) => {
				// Can-execute: any call is allowed when no translation is running. While one runs,
				// the parameter must be a row whose Tag is neither Exporting nor Translating.
				if (!CacheService.Current.IsTranslating) return true;
				return obj is LocalTransModel a && a.Tag.ToString() != "Exporting" && a.Tag.ToString() != "Translating";
			});

			//批量删除所选项命令
			DeleteItemsCommand = new RelayCommand(async () => {
				// Collects the indexes of Successed rows whose target file was deleted, and passes
				// them to DeleteDatas after the loop.
				var ids = new List<long>();
				// Iterates over a ToList snapshot so that removing rows from MainLists inside the
				// loop does not break the enumeration.
				foreach (var x in MainLists.Where(t => t.IsChecked).ToList()) {
					if (x.Tag == "Successed") {
						if (await LocalClientService.TryDeleteFile(x.Target)) {
							ids.Add(x.Index);
						}
					}
					// Every checked row loses its record and its row here, whether or not a file
					// was deleted.
					LocalClientService.DeleteData<long, LocalEventModel>("Table_OpenTranslatedFiles", x.Index);
					MainLists.Remove(x);
				}
				LocalClientService.DeleteDatas<long, LocalEventModel>("Table_OpenTranslatedFiles", ids.ToArray());
				QueryItemsCommand.Execute("First");
				MessageBase.Notify("UpdateOpenPath", "");
			}, () => {
				// Needs at least one checked row. While a translation runs, checked rows that are
				// Exporting or Translating do not count.
				if (!CacheService.Current.IsTranslating) {
					return MainLists == null ? false : MainLists.Any(x => x.IsChecked);
				} else {
					return MainLists == null ? false : MainLists.Any(x => x.IsChecked && x.Tag != "Exporting" && x.Tag != "Translating");
				}
			});
			//查询更新命令
			QueryItemsCommand = new RelayCommand((obj) => {
				// Returns without changes when no page size is chosen or a language change is in
				// progress.
				if (PageSize == null || isChangedLang) return;
				// The parameter is a navigation word or a page number. "Time" also flips the sort
				// order and goes back to page 1. Any other text must parse as an int, or a
				// FormatException is thrown.
				switch (obj.ToString()) {
					case "First":
						ItemsPage.Index = 1;
						break;
					case "Previous":
						// No lower bound here: on page 1 this gives 0, which the request below
						// still maps to offset 0.
						ItemsPage.Index = ItemsPage.Index - 1;
						break;
					case "Next":
						ItemsPage.Index = ItemsPage.Index + 1;
						break;
					case "Last":
						ItemsPage.Index = ItemsPage.TotalPages;
						break;
					case "Time":
						ItemsPage.Index = 1;
						IsTimeAsc = !IsTimeAsc;
						break;
					case "Insert":
						ItemsPage.Index = 1;
						break;
					default:
						ItemsPage.Index = int.Parse(obj.ToString());
						break;
				}

				ItemsPage.Size = PageSize.Key;
				// Index becomes zero-based: display page 3 gives 2, and both 1 and 0 give 0. The
				// date bounds come from the first checked SearchDates entry, and First throws if
				// none is checked.
				var request = new {
					Index = ItemsPage.Index == 0 ? 0 : ItemsPage.Index - 1,
					Size = ItemsPage.Size,
					SearchText = string.IsNullOrEmpty(ItemsSearchText) ? "" : ItemsSearchText.ToLower(),
					begin = SearchDates.First(T => T.IsChecked).BeginTime,
					end = SearchDates.First(T => T.IsChecked).EndTime
				};
				IEnumerable<LocalEventModel> datas = null;
				// With IsTimeAsc false the query calls FindRecordsPageAsc, and with true, the
				// default, FindRecordsPageDesc; both use the Time string as key.
				if (!IsTimeAsc) {
					datas = LocalClientService.FindRecordsPageAsc<long, LocalEventModel, string>("Table_OpenTranslatedFiles", request.Index, request.Size,
							(Y, K) => {
								var oper = JsonHelper.DeserializeAnonymousType(K.Info, new { Source = K.Info, Target = "" });
								// Records without a source path are never listed.
								if (string.IsNullOrEmpty(oper.Source)) return false;
								var SourceTypeModel = FileTypeModels.First(t => t.IsChecked);
								var TargetTypeModel = FileTypeModels0.First(t => t.IsChecked);
								var StatusTypeModel = Status.First(t => t.IsChecked);
								// Index 0 of a filter list is the "all" entry, so matching on that
								// list is switched off.
								bool isall = FileTypeModels.IndexOf(SourceTypeModel) == 0;
								bool isall_1 = FileTypeModels0.IndexOf(TargetTypeModel) == 0;
								bool isall_2 = Status.IndexOf(StatusTypeModel) == 0;
								bool SourceTypeIs = false;
								bool TargetTypeIs = false;
								if (SourceTypeModel.FileType != null) {
									// The lowercase type name must contain the extension without
									// its dot: "a.PDF" gives "pdf", which "pdf" from PDF contains,
									// so the record matches. A file with no extension gives "",
									// which IndexOf finds at 0, so it matches any type.
									SourceTypeIs = SourceTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Source).ToLower().TrimStart('.')) != -1;
								}
								if (TargetTypeModel.FileType != null) {
									TargetTypeIs = !string.IsNullOrEmpty(oper.Target) && (TargetTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Target).ToLower().TrimStart('.')) != -1);
								}
								if (SourceTypeModel.FileType != null) {
									// For the Images entry the substring result is replaced by
									// LocalClientService.IsImage on the extension.
									if (SourceTypeModel.FileType == FileType.Images.ToString()) {
										SourceTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Source));
									}
								}
								if (TargetTypeModel.FileType != null) {
									if (TargetTypeModel.FileType == FileType.Images.ToString()) {
										if (!string.IsNullOrEmpty(oper.Target)) TargetTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Target));
									}
								}
								// The date test applies only when both bounds are set. K.Time is
								// parsed with DateTime.Parse and must lie within the bounds, both
								// ends included.
								if (request.begin != null) {
									if (request.end != null) {
										if ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
											(DateTime.Parse(K.Time) <= request.end) && (DateTime.Parse(K.Time) >= request.begin) && (isall || SourceTypeIs) && (isall_1 || TargetTypeIs) &&
											((isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()))
											return LocalType.Key == null ? true : K.EventType == LocalType.Key;
										else return false;
									}
								}
								// Without a date range the same tests apply without the date
								// check. A record must belong to the current user, compared
								// without case, and when LocalType.Key is non-null its EventType
								// must equal that key.
								return ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
									(isall || SourceTypeIs) && (isall_1 || TargetTypeIs) && (isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()) ?
									(LocalType.Key == null ? true : K.EventType == LocalType.Key) : false;
							},
							(A) => {
								return A.Time;
							}
						);
				} else {
					// Uses the same predicate as the other branch, except the source type test
					// also rejects a Source of "On Server".
					datas = LocalClientService.FindRecordsPageDesc<long, LocalEventModel, string>("Table_OpenTranslatedFiles", request.Index, request.Size,
						(Y, K) => {
							var oper = JsonHelper.DeserializeAnonymousType(K.Info, new { Source = K.Info, Target = "" });
							if (string.IsNullOrEmpty(oper.Source)) return false;

							var SourceTypeModel = FileTypeModels.First(t => t.IsChecked);
							var TargetTypeModel = FileTypeModels0.First(t => t.IsChecked);
							var StatusTypeModel = Status.First(t => t.IsChecked);
							bool isall = FileTypeModels.IndexOf(SourceTypeModel) == 0;
							bool isall_1 = FileTypeModels0.IndexOf(TargetTypeModel) == 0;
							bool isall_2 = Status.IndexOf(StatusTypeModel) == 0;
							bool SourceTypeIs = false;
							bool TargetTypeIs = false;
							if (SourceTypeModel.FileType != null) {
								// A Source equal to "On Server" never matches a non-"all" source
								// type unless the Images check below replaces the result.
								SourceTypeIs = oper.Source != "On Server" && SourceTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Source).ToLower().TrimStart('.')) != -1;
							}
							if (TargetTypeModel.FileType != null) {
								TargetTypeIs = !string.IsNullOrEmpty(oper.Target) && (TargetTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Target).ToLower().TrimStart('.')) != -1);
							}
							if (SourceTypeModel.FileType != null) {
								if (SourceTypeModel.FileType == FileType.Images.ToString()) {
									SourceTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Source));
								}
							}
							if (TargetTypeModel.FileType != null) {
								if (TargetTypeModel.FileType == FileType.Images.ToString()) {
									if (!string.IsNullOrEmpty(oper.Target)) TargetTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Target));
								}
							}
							if (request.begin != null) {
								if (request.end != null) {
									if ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
										(DateTime.Parse(K.Time) <= request.end) && (DateTime.Parse(K.Time) >= request.begin) && (isall || SourceTypeIs) && (isall_1 || TargetTypeIs) &&
										((isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()))
										return LocalType.Key == null ? true : K.EventType == LocalType.Key;
									else return false;
								}
							}
							return ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
								(isall || SourceTypeIs) && (isall_1 || TargetTypeIs) && (isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()) ?
								(LocalType.Key == null ? true : K.EventType == LocalType.Key) : false;
						},
						(A) => {
							return A.Time;
						}
					);
				}

				// Builds the page's rows, reading Info once for each field. Export rows count as
				// having a source; the target's existence is checked on disk, and File.Exists
				// gives false for a null or empty path.
				MainLists = new ObservableCollection<LocalTransModel>(datas.Select(T => {
					return new LocalTransModel {
						Index = T.Index,
						Source = JsonHelper.DeserializeAnonymousType(T.Info, new { Source = "", Target = "" }).Source,
						Target = JsonHelper.DeserializeAnonymousType(T.Info, new { Source = "", Target = "" }).Target,
						Time = T.Time,
						Tag = T.Tag,
						Name = T.UserName,
						IsSourceExists = T.EventType == "Export" || File.Exists(JsonHelper.DeserializeAnonymousType(T.Info, new { Source = "", Target = "" }).Source),
						IsTargetExists = File.Exists(JsonHelper.DeserializeAnonymousType(T.Info, new { Source = "", Target = "" }).Target),
						EventType = T.EventType
					};
				}));

				// TotalCount comes from a separate count over the whole table with the same
				// filters, so it covers all pages and not only the one shown.
				ItemsPage.TotalCount = (int)LocalClientService.DataCount<long, LocalEventModel>("Table_OpenTranslatedFiles", (Y, K) => {
					var oper = JsonHelper.DeserializeAnonymousType(K.Info, new { Source = "", Target = "" });
					if (string.IsNullOrEmpty(oper.Source)) return false;
					var SourceTypeModel = FileTypeModels.First(t => t.IsChecked);
					var TargetTypeModel = FileTypeModels0.First(t => t.IsChecked);
					var StatusTypeModel = Status.First(t => t.IsChecked);
					bool isall = FileTypeModels.IndexOf(SourceTypeModel) == 0;
					bool isall_1 = FileTypeModels0.IndexOf(TargetTypeModel) == 0;
					bool isall_2 = Status.IndexOf(StatusTypeModel) == 0;
					bool SourceTypeIs = false;
					bool TargetTypeIs = false;
					if (SourceTypeModel.FileType != null) {
						SourceTypeIs = SourceTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Source).ToLower().TrimStart('.')) != -1;
					}
					if (TargetTypeModel.FileType != null) {
						TargetTypeIs = !string.IsNullOrEmpty(oper.Target) && (TargetTypeModel.FileType.ToString().ToLower().IndexOf(Path.GetExtension(oper.Target).ToLower().TrimStart('.')) != -1);
					}
					if (SourceTypeModel.FileType != null) {
						if (SourceTypeModel.FileType == FileType.Images.ToString()) {
							SourceTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Source));
						}
					}
					if (TargetTypeModel.FileType != null) {
						if (TargetTypeModel.FileType == FileType.Images.ToString()) {
							if (!string.IsNullOrEmpty(oper.Target)) TargetTypeIs = LocalClientService.IsImage(Path.GetExtension(oper.Target));
						}
					}
					if (request.begin != null) {
						if (request.end != null) {
							if ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
								(DateTime.Parse(K.Time) <= request.end) && (DateTime.Parse(K.Time) >= request.begin) && (isall || SourceTypeIs) && (isall_1 || TargetTypeIs) &&
								((isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()))
								return LocalType.Key == null ? true : K.EventType == LocalType.Key;
							else return false;
						}
					}
					// An exception in the final test leaves that record out of the count, where
					// the page queries above have no such guard.
					try {
						return ((oper.Source.ToLower().Contains(request.SearchText.ToLower()) || ((oper.Target ?? "").ToLower().Contains(request.SearchText.ToLower()))) &&
							(isall || SourceTypeIs) && (isall_1 || TargetTypeIs) && (isall_2 || K.Tag.ToLower() == StatusTypeModel.Name.ToLower()) && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()) ?
							(LocalType.Key == null ? true : K.EventType == LocalType.Key) : false;
					} catch (Exception) {
						return false;
					}
				});
				// Ceiling division: 45 records at size 20 gives 45 % 20 = 5, so 2 + 1 = 3 pages;
				// 40 records give exactly 2.
				ItemsPage.TotalPages = ItemsPage.TotalCount % ItemsPage.Size == 0 ? ItemsPage.TotalCount / ItemsPage.Size : ItemsPage.TotalCount / ItemsPage.Size + 1;
				// Converts back to a 1-based page number, or 0 when no record matches.
				if (ItemsPage.TotalCount == 0) {
					ItemsPage.Index = 0;
				} else {
					ItemsPage.Index = request.Index + 1;
				}

				// Leaves every row of the new page unchecked.
				IsCheckedItemsAll = false;
			});
		}
		#endregion

		#region Init
		/// <summary>
		/// Set by the "InitItemsSearch" message and cleared at the end of InitPages; while it is
		/// true, queries are skipped.
		/// </summary>
		private bool isChangedLang;
		/// <summary>
		/// 初始化界面布局
		/// </summary>
		private void InitPages() {
			// ItemsPage is created only on the first call, so a language change keeps the current
			// paging state.
			if (PageSizeList == null)
				ItemsPage = new PageInfoVModel { Size = CacheService.Current.DefaultPageSize };
			PageSizeList = new ObservableCollection<KeyValueModel<int, string>> { new KeyValueModel<int, string>(10, Client.Basic.LanguageManager.Lang.StringLabel_Per10Page),
												new KeyValueModel<int, string>(20, Client.Basic.LanguageManager.Lang.StringLabel_Per20Page),
												new KeyValueModel<int, string>(50, Client.Basic.LanguageManager.Lang.StringLabel_Per50Page),
												new KeyValueModel<int, string>(100, Client.Basic.LanguageManager.Lang.StringLabel_Per100Page)
				};
			// CacheService.Current.DefaultPageSize must be 10, 20, 50 or 100, or First throws. A
			// language change also resets the choice to this default.
			PageSize = PageSizeList.First(T => T.Key == CacheService.Current.DefaultPageSize);
			isChangedLang = false;
		}
		#endregion

		public string LocalTypeString { get; set; }
		/// <summary>
		/// 初始化条件
		/// </summary>
		private void InitItemsSearch(bool isChangLang = false) {
			// On later calls only the display names are changed, so the checked entry and its time
			// range stay; the unnamed custom entry is left untouched.
			if (SearchDates != null) {
				SearchDates.First(t => t.DateType == MemoryDateType.Today).DisplayName = Client.Basic.LanguageManager.Lang.StringLabel_Today;
				SearchDates.First(t => t.DateType == MemoryDateType.AllTime).DisplayName = Client.Basic.LanguageManager.Lang.StringLabel_AllTime;
				SearchDates.First(t => t.DateType == MemoryDateType.Last7).DisplayName = Client.Basic.LanguageManager.Lang.StringCode_Recent7;
			} else {
				// AllTime is checked by default. Ranges come from formatting today's date and
				// parsing it back: Last7 runs from seven days before today at 00:00:00 to today at
				// 23:59:59, eight calendar days in all. They are fixed when the list is built.
				SearchDates = new ObservableCollection<SearchDateVModel>() {
					new SearchDateVModel { DisplayName = Client.Basic.LanguageManager.Lang.StringLabel_Today, IsChecked = false,
						BeginTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
						EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),
						DateType = MemoryDateType.Today },
					new SearchDateVModel { DisplayName = Client.Basic.LanguageManager.Lang.StringLabel_AllTime, IsChecked = true, DateType = MemoryDateType.AllTime },
					new SearchDateVModel { DisplayName = Client.Basic.LanguageManager.Lang.StringCode_Recent7, IsChecked = false,
						BeginTime = DateTime.Parse(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd 00:00:00")),
						EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),
						DateType = MemoryDateType.Last7 },
					new SearchDateVModel { DisplayName = "", IsChecked = false,
						BeginTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 00:00:00")),
						EndTime = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd 23:59:59")),
						DateType = MemoryDateType.Custome2 },
				};
			}
			// Remembers the chosen key before the list is rebuilt so that a language change can
			// select it again; on the first call LocalTypeString decides instead.
			string LocalTypeKey = string.Empty;
			if (LocalTypes != null) {
				LocalTypeKey = LocalType.Key;
			}
			// A null key means all record types. "Translate" and "Export" are compared with each
			// record's EventType.
			LocalTypes = new ObservableCollection<KeyValueModel<string, string>>() {
				new KeyValueModel<string,string>(null,Client.Basic.LanguageManager.Lang.StringLabel_AllLocalTypes),
				new KeyValueModel<string,string>("Translate",Client.Basic.LanguageManager.Lang.StringLabel_TranslateLocalType),
				new KeyValueModel<string,string>("Export",Client.Basic.LanguageManager.Lang.StringLabel_ExportLocalType)
			};
			if (isChangLang) {
				LocalType = LocalTypes.First(t => t.Key == LocalTypeKey);
			} else {
				LocalType = LocalTypes.First(t => t.Key == LocalTypeString);
			}

		}
		/// <summary>
		/// Later calls relabel entries by position, so the indexes must match the build order
		/// below: eight source entries with images at 1, and seven target entries with no image
		/// entry.
		/// </summary>
		private void InitListTypes() {
			if (FileTypeModels != null) {
				FileTypeModels[0].Name = Client.Basic.LanguageManager.Lang.StringLabel_AllFileTypes;
				FileTypeModels[1].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterImage;
				FileTypeModels[2].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterDocx;
				FileTypeModels[3].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPdf;
				FileTypeModels[4].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterXlsx;
				FileTypeModels[5].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPptx;
				FileTypeModels[6].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterTxt;
				FileTypeModels[7].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterOdt;
			} else {
				var fileTypes = new List<FileTypeVModel>() {
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_AllFileTypes, IsChecked = true, FileType = null },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterImage, FileType = FileType.Images.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterDocx, FileType = FileType.Word2007.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPdf, FileType = FileType.PDF.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterXlsx, FileType = FileType.Excel2007.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPptx, FileType = FileType.PPT2007.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterTxt, FileType = FileType.Txt.ToString() },
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterOdt, FileType = FileType.OpenOffice.ToString() },
				};
				FileTypeModels = new ObservableCollection<FileTypeVModel>(fileTypes);
			}

			if (FileTypeModels0 != null) {
				FileTypeModels0[0].Name = Client.Basic.LanguageManager.Lang.StringLabel_AllFileTypes;
				FileTypeModels0[1].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterDocx;
				FileTypeModels0[2].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPdf;
				FileTypeModels0[3].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterXlsx;
				FileTypeModels0[4].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPptx;
				FileTypeModels0[5].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterTxt;
				FileTypeModels0[6].Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterOdt;
			} else {
				var fileTypes = new List<FileTypeVModel>() {
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_AllFileTypes, IsChecked = true, FileType = null },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterDocx, FileType = FileType.Word2007.ToString() },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPdf, FileType = FileType.PDF.ToString() },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterXlsx, FileType = FileType.Excel2007.ToString() },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterPptx, FileType = FileType.PPT2007.ToString() },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterTxt, FileType = FileType.Txt.ToString() },
						new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringLabel_ConverterOdt, FileType = FileType.OpenOffice.ToString() },
					};
				FileTypeModels0 = new ObservableCollection<FileTypeVModel>(fileTypes);
			}
			// Only the "all" entry is localized. The other names are compared with stored Tag
			// values, so they keep their literal text.
			if (Status != null) {
				Status[0].Name = Client.Basic.LanguageManager.Lang.StringCode_All;
			} else {
				var types = new List<FileTypeVModel>() {
					new FileTypeVModel { Name = Client.Basic.LanguageManager.Lang.StringCode_All, IsChecked = true, FileType = null },
					new FileTypeVModel { Name = "Successed" },
					new FileTypeVModel { Name = "Canceled" },
					new FileTypeVModel { Name = "Failed" },
					new FileTypeVModel { Name = "Translating" },
					new FileTypeVModel { Name = "Exporting" },
				};
				Status = new ObservableCollection<FileTypeVModel>(types);
			}


		}

	}
}

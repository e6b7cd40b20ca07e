/*
 * Keeps the user's configuration, per-user key/value strings and the local translate and export
 * event log in STSHelper tables. RecordLocalEvent opens an event tagged Translating or Exporting,
 * with an Index one past the row count. SuccessedLocalEvent or CancelOrFailedLocalEvent later
 * closes it by finding the current user's newest in-progress record of that kind, retagging it and
 * broadcasting the change through MessageBase. SetUserConfiguration writes one row and then
 * regenerates the config JSON from all stored configurations. The InitDB helpers rebuild flags,
 * theme selections and custom colors from a UserConfiguration, and the generic data methods
 * forward to STSHelper.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Lib.Log;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        /// <summary>
        /// Reads the ExtendInfo JSON from the row dictionary, sets its Version to the cached
        /// version and stores the re-serialized text in UserConfiguration.ExtendInfo; the returned
        /// list is new and nothing is added to it. T must hold a non-null ExtendInfo entry, or
        /// ToString throws.
        /// </summary>
        private static List<string> HandleExtendInfo(Dictionary<string, object> T, UserConfiguration UserConfiguration)
        {            
            dynamic extenInfo = JsonHelper.DeserializeJsonToObject<object>(T["ExtendInfo"].ToString()); ;            
            extenInfo["Version"] = CacheService.Current.Version;
            dynamic serializeObject = JsonHelper.SerializeObject(extenInfo);
            List<string> errResult = new List<string>();
            UserConfiguration.ExtendInfo = serializeObject;//重新赋值

            return errResult;
        }

        /// <summary>
        /// Builds one FlagInfo per configured language code, with image paths derived from the
        /// code: "en-US" gives .../Flags/en-US_small.png, en-US_selected.png and en-US_normal.png.
        /// SoureLangCode and TargetLangCode must both be among the flags, since First throws
        /// InvalidOperationException when nothing matches.
        /// </summary>
        private void InitDBFlagInfos(UserConfiguration UserConfiguration)
        {
            List<FlagInfo> Flags = new List<FlagInfo>();

            #region 初始化语言列表

            Flags = UserConfiguration.Flags.Select(flag => new FlagInfo
            {
                ImageUrlSmall = "/Client.Common;component/Images/Flags/" + flag + "_small.png",
                ImageUrlChecked = "/Client.Common;component/Images/Flags/" + flag + "_selected.png",
                ImageUrl = "/Client.Common;component/Images/Flags/" + flag + "_normal.png",
                LangCode = flag
            }).ToList();
            Flags.First(t => t.LangCode == UserConfiguration.SoureLangCode).IsSourceLang = true;
            Flags.First(t => t.LangCode == UserConfiguration.TargetLangCode).IsTargetLang = true;

            #endregion

            SaveUserFlagsByName(Flags, UserConfiguration.UserName);
        }

        /// <summary>
        /// Every theme in Themes needs an entry in Colors, or the indexer throws
        /// KeyNotFoundException. After HandleThemeColor fills the style list, the style named
        /// ThemeName and, inside it, the palette named ColorName are marked checked; both must
        /// exist for First to succeed.
        /// </summary>
        private void InitDBThemeColors(UserConfiguration UserConfiguration)
        {
            List<StyleToColor> styles = new List<StyleToColor>();

            UserConfiguration.Themes.ForEach(theme =>
            {
                HandleThemeColor(theme, UserConfiguration.Colors[theme], styles);
            });

            var styleToColor = styles.First(style => style.StyleName == UserConfiguration.ThemeName);
            styleToColor.IsChecked = true;
            var paletteModel = styleToColor.ColorNames.First(C => C.Name == UserConfiguration.ColorName);
            paletteModel.IsChecked = true;

            SetThemeColors(UserConfiguration.UserName, UserConfiguration.DomainType, styles);
        }

        private void InitDBCustomThemeColor(string oldDBName, UserConfiguration UserConfiguration)
        {
            // Flattens the theme-to-colors map into pairs: {Normal: [Blue, Red]} becomes (Normal,
            // Blue) and (Normal, Red).
            var yks = UserConfiguration.Colors
                .SelectMany(them => them.Value, (Y, K) => new { Y.Key, Value = K })
                .Select(yk => new { ThemeName = yk.Key, ColorName = yk.Value })
                .ToList();
            // A pair is copied only when the old database holds a custom brush list for it; other
            // pairs are skipped.
            yks.ForEach(yk =>
            {
                var brushes = GetCustomBrushesByNewDB(oldDBName, UserConfiguration.UserName, yk.ThemeName, yk.ColorName);
                if (brushes != null)
                {
                    SetCustomColors(UserConfiguration.UserName, yk.ThemeName, yk.ColorName, brushes);
                }
            });
        }

        /// <summary>
        /// Returns the Version property of the first configuration's ExtendInfo, or null when
        /// ExtendInfo is null or parsing fails. clist must be non-empty and its first entry must
        /// have an ExtendInfo key, since those accesses sit outside the try; a missing Version
        /// throws inside it and so also gives null.
        /// </summary>
        private string GetJVersion(List<Dictionary<string, object>> clist)
        {
            if (clist[0]["ExtendInfo"] == null) return null;
            try
            {
                object extendInfo = JsonHelper.DeserializeJsonToObject<object>(clist[0]["ExtendInfo"].ToString());
                Dictionary<string, object> dic = JsonToAnonymousObject.ToAnonymousDic(extendInfo);
                return dic["Version"].ToString();
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Replaces ExtendInfo with a new object holding only Version, ShowAdorner and the new
        /// TranslateMode, so other properties in the JSON, such as BackImageSelectPath and
        /// IsShowAllLanguage, are not kept. The configuration is saved through the entity mapper
        /// before the cache's TranslateMode is updated.
        /// </summary>
        public void SaveTranslateMode(UserConfigurationVModel useConfig, TranslateMode TranslateMode)
        {

            var extendInfoObj = JsonHelper.DeserializeAnonymousType(useConfig.ExtendInfo, GetUserExtendInfoDefine()); ;
            var extendInfo =
                new
                {
                    Version = CacheService.Current.Version,
                    ShowAdorner = CacheService.Current.ShowAdorner,
                    TranslateMode = TranslateMode
                };
            string serializeObject = JsonHelper.SerializeObject(extendInfo);
            useConfig.ExtendInfo = serializeObject;
            SetUserConfiguration(useConfig.UserName, UserConfigurationMapper.MapVmodelToEntity(useConfig));
            CacheService.Current.TranslateMode = TranslateMode;

        }


        /// <summary>
        /// Builds the same three-property ExtendInfo from cached values; with isSave false only the
        /// passed object changes and nothing is written.
        /// </summary>
        public void SaveExtend(UserConfiguration config, bool isSave = true)
        {

            var extendInfo =
                new
                {
                    Version = CacheService.Current.Version,
                    ShowAdorner = CacheService.Current.ShowAdorner,
                    TranslateMode = CacheService.Current.TranslateMode
                };
            string serializeObject = JsonHelper.SerializeObject(extendInfo);
            config.ExtendInfo = serializeObject;
            if (isSave)
            {
                SetUserConfiguration(config.UserName, config);
            }

        }

        /// <summary>
        /// 翻译架中内容表
        /// </summary>
        /// <param name="key">翻译架中内容的key值</param>
        /// <param name="value">翻译架中内容的value值</param>
        public static void SetDicStrsTableData(string key, string value)
        {
            var dic = GetAllDicStrsTableData();
            dic[key] = value;
            STSHelper.SetRow("DicStrsTable", CacheService.Current.User.UserName.ToLower(), dic);
        }
        /// <summary>
        /// 获取翻译架中内容表
        /// </summary>
        /// <param name="key">翻译架中内容的key值</param>
        /// <returns></returns>
        public static string GetDicStrsTableData(string key)
        {
            // When the user has no row yet, an empty dictionary is stored so a row exists from
            // then on, and null is returned just as for a missing key.
            var dic = STSHelper.FindRecord<string, Dictionary<string, string>>("DicStrsTable", (k, value) => k.ToLower() == CacheService.Current.User.UserName.ToLower());
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
                STSHelper.SetRow("DicStrsTable", CacheService.Current.User.UserName.ToLower(), dic);
                return null;
            }
            if (dic.ContainsKey(key))
            {
                return dic[key];
            }
            else return null;
        }

        /// <summary>
        /// 获取翻译架中内容表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string,string> GetAllDicStrsTableData()
        {
            // Unlike GetDicStrsTableData, this does not create a missing row; it returns a new
            // empty dictionary instead.
            var dic = STSHelper.FindRecord<string, Dictionary<string, string>>("DicStrsTable", (k, value) => k.ToLower() == CacheService.Current.User.UserName.ToLower());
            if (dic == null)
            {
                return new Dictionary<string, string>();
            }
            return dic;
        }

        /// <summary>
        /// 配置信息键值对方式存储
        /// </summary>
        /// <param name="userName">用户</param>
        /// <param name="key">名字</param>
        /// <returns></returns>
        public string GetAdditional(string userName, string key = null)
        {
            if (userName == null) return null;
            var value = STSHelper.FindRecord<string, string>("AdditionalTable", (k, v) => k.ToLower() == userName.ToLower());
            if (!string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(key)) return value;

                string[] strieds = value.Split(',');
                // Split always returns at least one element, so this branch runs whenever value is
                // non-empty; the final return is reached only for a missing or empty stored value,
                // which is returned as is.
                if (strieds.Any())
                {
                    Dictionary<string, string> dic = strieds.Select(X => new { key = X.Split(':')[0], value = X.Split(new[] { ':' }, 2)[1] })
                    .ToDictionary(X => X.key, X => X.value);

                    return dic.Keys.Any(T => T == key) ? dic[key] : null;
                }
            }
            return value;
        }
        /// <summary>
        /// 配置信息键值对方式存储
        /// </summary>
        /// <param name="key">名字</param>
        /// <param name="value">值</param>
        public void SetAdditional(string key, string value)
        {
            var oldAdditional = GetAdditional(CacheService.Current.User.UserName, null);
            var newAdditional = key + ":" + value;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(oldAdditional))
            {
                var strieds = oldAdditional.Split(',');

                dic = strieds.Select(X => new { key = X.Split(':')[0], value = X.Split(new[] { ':' }, 2)[1] })
                 .ToDictionary(X => X.key, X => X.value);
            }

            dic[key] = value;

            oldAdditional = string.Join(",", dic.Select(X => X.Key + ":" + X.Value));
            var additional = STSHelper.FindRecord<string, string>("AdditionalTable", (Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower());
            if (additional != null)
                STSHelper.DeleteRows<string, string>("AdditionalTable", (x, y) => x.ToLower() == CacheService.Current.User.UserName.ToLower());
            STSHelper.SetRow("AdditionalTable", CacheService.Current.User.UserName, oldAdditional);

            dic.Clear();
        }

        //记录本地失败事件
        public void CancelOrFailedLocalEvent(string iscancelorfailed, string filter, Exception e = null)
        {
            string tag = filter == Translate ? Translating : Exporting;
            // Times are "yyyy-MM-dd HH:mm:ss" strings, so descending string order puts the newest
            // first; events within the same second tie, and the one the store returns first wins.
            LocalEventModel model = this.FindDatas<long, LocalEventModel>(Table_OpenTranslatedFiles, (Y, K) => K.Tag == tag && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()).OrderByDescending(T => T.Time).FirstOrDefault();
            long max = this.DataCount<long, LocalEventModel>(Table_OpenTranslatedFiles);
            LocalEventModel newLocalEventmodel = model ?? RecordLocalEvent(Translate);
            if (iscancelorfailed == Canceled)
            {
                newLocalEventmodel.Tag = Canceled;
            }
            else
            {
                newLocalEventmodel.Tag = Failed;
                newLocalEventmodel.ErrorInfo = e == null ? Failed : e.Message;
            }

            newLocalEventmodel.Time = GetNetDateTime();
            this.AddData<long, LocalEventModel>(Table_OpenTranslatedFiles, newLocalEventmodel.Index, newLocalEventmodel);
            var tuple = (model, filter, newLocalEventmodel.Index);
            MessageBase.NotifyObject("CancelOrFailedLocalEvent", tuple);
        }

        //记录本地翻译开始事件
        public LocalEventModel RecordLocalEvent(string filter, string srcFullPath = null)
        {

            long max = this.DataCount<long, LocalEventModel>(Table_OpenTranslatedFiles);
            var newLocalEventmodel = new LocalEventModel
            {
                EventType = filter,
                Index = max + 1,
                Info = JsonHelper.SerializeObject(new { Source = srcFullPath, Target = "" }),
                Time = GetNetDateTime(),
                Tag = Translating,
                UserName = CacheService.Current.User.UserName
            };
            if (filter == Export)
            {
                newLocalEventmodel.Info = JsonHelper.SerializeObject(new { Source = srcFullPath, Target = "" });
                newLocalEventmodel.Tag = Exporting;
            }
            this.AddData(Table_OpenTranslatedFiles, newLocalEventmodel.Index, newLocalEventmodel);

            var UpdateLocalEventsOpTuple = (newLocalEventmodel, filter == Export ? srcFullPath : null);
            MessageBase.NotifyObject("UpdateLocalEventsWhenOpStart", UpdateLocalEventsOpTuple);

            return newLocalEventmodel;
        }

        /// <summary>
        /// 刷新本地翻译信息表
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="srcFullPath"></param>
        /// <param name="filter"></param>
        public void SuccessedLocalEvent(string targetPath, string srcFullPath, string filter)
        {
            string tag = filter == Translate ? Translating : Exporting;
            LocalEventModel model = this.FindDatas<long, LocalEventModel>(Table_OpenTranslatedFiles, (Y, K) => K.Tag == tag && K.UserName.ToLower() == CacheService.Current.User.UserName.ToLower()).OrderByDescending(T => T.Time).FirstOrDefault();

            MessageBase.Notify("SetTransStatus", ""); // 提供翻译状态区翻译完成状态设置

            var list = this.FindDatas<long, LocalEventModel>(Table_OpenTranslatedFiles);
            long max = this.DataCount<long, LocalEventModel>(Table_OpenTranslatedFiles);
            LocalEventModel newLocalEventmodel = model;
            if (filter == Translate)
            {
                newLocalEventmodel.Info = JsonHelper.SerializeObject(new { Source = srcFullPath, Target = targetPath });
            }
            else
            {
                var SourceAndTarget = JsonHelper.DeserializeAnonymousType(newLocalEventmodel.Info, new { Source = "", Target = "" });
                newLocalEventmodel.Info = JsonHelper.SerializeObject(new { SourceAndTarget.Source, Target = targetPath });
            }

            newLocalEventmodel.Tag = Successed;
            newLocalEventmodel.Time = GetNetDateTime();       //更新翻译完成时间
            this.AddData<long, LocalEventModel>(Table_OpenTranslatedFiles, newLocalEventmodel.Index, newLocalEventmodel);

            var tuple = (tag, targetPath, newLocalEventmodel.Index);

            MessageBase.NotifyObject("UpdateLocalEventsWhenTranslateSuccessed", tuple);
            MessageBase.Notify("UpdateOpenPath", "");

        }

        /// <summary>
        /// Returns the local clock time in a fixed-width format, which keeps string comparison
        /// chronological for the ordering the event methods rely on.
        /// </summary>
        public string GetNetDateTime()
        {
            DateTime time = DateTime.Now;
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        #region -- 数据存储表服务 --
        /// <summary>
        /// Thin forwarders to STSHelper. The event methods call AddData with a record's existing
        /// Index after changing it, and CheckLocalEvents uses SetData the same way.
        /// </summary>
        public void SetData<TKey, TRecord>(string TableName, TKey key, TRecord @record)
        {
            STSHelper.SetRow<TKey, TRecord>(TableName, key, @record);
        }
        public void AddData<TKey, TRecord>(string TableName, TKey key, TRecord @record)
        {
            STSHelper.AddRow<TKey, TRecord>(TableName, key, @record);
        }


        /// <summary>
        /// 更新用户关联的记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="key"></param>
        /// <param name="item"></param>
        public bool UpdateData<TKey, TRecord>(string tableName, TKey key, TRecord item)
        {
            return STSHelper.UpdateRow<TKey, TRecord>(tableName, key, item);
        }
        /// <summary>
        /// 加载记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IEnumerable<TRecord> FindDatas<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            IEnumerable<TRecord> datas = STSHelper.FindAllRecords<TKey, TRecord>(tableName, predicate);

            return datas;
        }
        public IEnumerable<TRecord> FindDatasDesc<TKey, TRecord, Order>(string tableName, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            IEnumerable<TRecord> datas = STSHelper.FindAllRecordsDesc<TKey, TRecord, Order>(tableName, predicate, keySelector);

            return datas;
        }
        public TRecord FindData<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            TRecord record = STSHelper.FindRecord<TKey, TRecord>(tableName, predicate);

            return record;
        }

        /// <summary>
        /// RecordLocalEvent derives each new Index from this count.
        /// </summary>
        public long DataCount<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            long count = STSHelper.GetCount<TKey, TRecord>(tableName, predicate);
            return count;
        }
        public IEnumerable<TRecord> FindRecordsPage<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            IEnumerable<TRecord> lists = STSHelper.FindRecordsPage<TKey, TRecord, Order>(tableName, pageIndex, pageSize, predicate, keySelector);
            return lists;
        }
        public IEnumerable<TRecord> FindRecordsPageDesc<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            IEnumerable<TRecord> lists = STSHelper.FindRecordsPageDesc<TKey, TRecord, Order>(tableName, pageIndex, pageSize, predicate, keySelector);
            return lists;
        }
        public IEnumerable<TRecord> FindRecordsPageAsc<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            IEnumerable<TRecord> lists = STSHelper.FindRecordsPageAsc<TKey, TRecord, Order>(tableName, pageIndex, pageSize, predicate, keySelector);
            return lists;
        }


        /// <summary>
        /// 按唯一名删除记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool DeleteData<TKey, TRecord>(string tableName, TKey item)
        {
            return STSHelper.DeleteRow<TKey, TRecord>(tableName, item);

        }
        /// <summary>
        /// Runs on the thread pool. Returns true only when the file existed and was deleted, and
        /// false when it was absent; any deletion error is rethrown and surfaces when the task is
        /// awaited.
        /// </summary>
        public Task<bool> TryDeleteFile(string fileName)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                        return true;
                    }


                }
                catch
                {
                    throw;
                }
                return false;
            });
        }

        /// <summary>
        /// 按唯一标识删除一批记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool DeleteDatas<TKey, TRecord>(string tableName, TKey[] item)
        {
            return STSHelper.DeleteRows<TKey, TRecord>(tableName, item);
        }

        #region 用户配置文件表
        /// <summary>
        /// 使用userName记录用户配置
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="UserConfiguration">配置对象</param>
        public bool SetUserConfiguration(string userName, UserConfiguration UserConfiguration)
        {
            bool pass = STSHelper.SetRow<string, UserConfiguration>("UserConfiguration", userName.ToLower(), UserConfiguration);
            var configs = GetAllUserConfigurations();
            bool setJsonRes = SetConfigJson(JsonHelper.SerializeObject(configs));
            return pass;
        }

        /// <summary>
        /// Opens the file with FileShare.ReadWrite so a file another process holds open can still
        /// be read, and fills an array sized from the stream length with one Read call. A failure
        /// to open is logged and gives null, which SetUserBackImg treats as nothing to store.
        /// </summary>
        public static byte[] GetBytesFromFileName(string fileName)
        {
            byte[] fileBytes = null;
            try
            {
                var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                var fileInfo = new FileInfo(fileName);
                var fileBytesLength = (int)fileStream.Length;
                fileBytes = new byte[fileBytesLength];
                fileStream.Read(fileBytes, 0, fileBytesLength);
                fileStream.Close();
                return fileBytes;
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                return fileBytes;
            }
        }

        /// <summary>
        /// 唯一登录名个人配置
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public UserConfigurationVModel GetUserConfiguration(Func<string, UserConfiguration, bool> predicate = null)
        {
            UserConfiguration item = STSHelper.FindRecord<string, UserConfiguration>("UserConfiguration", (k, v) => predicate == null || predicate(k, v));
            return UserConfigurationMapper.MapEntityToVModel(item);
        }

        /// <summary>
        /// Uses the same predicate rule and returns every matching configuration as view models;
        /// SetUserConfiguration calls it without a predicate to rebuild the config JSON.
        /// </summary>
        public List<UserConfigurationVModel> GetAllUserConfigurations(Func<string, UserConfiguration, bool> predicate = null)
        {
            var items = STSHelper.FindAllRecords<string, UserConfiguration>("UserConfiguration", (k, v) => predicate == null || predicate(k, v));
            return items.Select(T => UserConfigurationMapper.MapEntityToVModel(T)).ToList(); ;
        }
        #endregion

        #endregion
    }
}

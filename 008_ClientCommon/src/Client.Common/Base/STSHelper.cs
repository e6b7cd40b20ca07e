/*
 * Keeps one lazily opened STSDBHelper for the current database file. Every current-database call
 * goes through Use, which holds objlock, reopens the helper when DataBase changes and wraps open
 * failures in STSDBException. Other databases are opened per call by UseNewDB and closed in a
 * finally block under the same lock, so they never run alongside a current-database operation.
 * Names registered with SetNewString map to a .dbl file under Domains beside the current database
 * file, and any other string passed as a database is used as a path. ClearSTSDB closes the helper
 * before deleting files.
 */
using STSdb4.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Client.Common.Base
{
    /// <summary>
    /// 本地数据存储：当前数据库（DataBase）经 STSDBHelper 读写；
    /// 按名（SetNewString 登记的进程库）或按路径打开的其他数据库（ByNewDB）用完即关
    /// </summary>
    public partial class STSHelper
    {
        /// <summary>
        /// Serializes opening, closing and use of the current helper, writes to DataBase,
        /// ClearSTSDB and every UseNewDB call.
        /// </summary>
        private static readonly object objlock = new object();
        /// <summary>
        /// Maps each registered name to a full .dbl path; it is guarded by locking the dictionary
        /// itself, not objlock.
        /// </summary>
        private static readonly Dictionary<string, string> NewDataBases = new Dictionary<string, string>();
        /// <summary>
        /// Starts as the absolute form of STSDBHelper.FILE_NAME as it stands when the type is
        /// initialized.
        /// </summary>
        private static string _DataBase = Path.GetFullPath(STSDBHelper.FILE_NAME);
        /// <summary>
        /// db is the open helper and dbFile the path it was opened with; both are null before the
        /// first Use and after CloseDataBase.
        /// </summary>
        private static STSDBHelper db;
        private static string dbFile;

        /// <summary>
        /// 当前数据库文件，改变后下一次读写打开新的文件
        /// </summary>
        public static string DataBase
        {
            get { return _DataBase; }
            set { lock (objlock) { _DataBase = value; } }
        }

        private static T Use<T>(Func<STSDBHelper, T> operation)
        {
            lock (objlock)
            {
                // Opens on first use or when DataBase now names another path; for example, after
                // DataBase moves from a.db to b.db, the helper for a.db is disposed and one for
                // b.db is created.
                if (db == null || dbFile != _DataBase)
                {
                    CloseDataBase();
                    // FILE_NAME is set before the helper is constructed, and the new helper is
                    // also published as STSDBHelper.Instance.
                    STSDBHelper.FILE_NAME = _DataBase;
                    try
                    {
                        STSDBHelper.Instance = db = new STSDBHelper();
                    }
                    catch (Exception ex)
                    {
                        // On failure db stays null from CloseDataBase, so the next call retries
                        // the open; callers see STSDBException with the original message and inner
                        // exception.
                        throw new STSDBException(ex.Message, ex);
                    }
                    dbFile = _DataBase;
                }
                // The operation runs inside the lock, so whatever it builds is produced while the
                // helper is open.
                return operation(db);
            }
        }

        private static void CloseDataBase()
        {
            if (db != null)
            {
                db.Dispose();
                GC.SuppressFinalize(db);
                db = null;
                dbFile = null;
            }
        }

        #region 当前数据库

        public static List<string> GetTableNames()
        {
            return Use(T => T.GetTableNames());
        }

        public static bool DeleteTable(string tableName)
        {
            return Use(T => T.DeleteTable(tableName));
        }

        public static long GetCount<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            return Use(T => T.GetCount(tableName, predicate));
        }

        public static TRecord FindRecord<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            // No match yields the default pair, so the result is default(TRecord), which is null
            // for reference types.
            return Use(T => T.FindAll(tableName, predicate).FirstOrDefault().Value);
        }

        public static IEnumerable<TRecord> FindAllRecords<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            return Use(T => T.FindAllRecords(tableName, predicate));
        }

        public static IEnumerable<KeyValuePair<TKey, TRecord>> FindAllKeyValues<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            return Use(T => T.FindAll(tableName, predicate));
        }

        public static IEnumerable<TRecord> FindAllRecordsDesc<TKey, TRecord, Order>(string tableName, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            // Without keySelector, descending order simply reverses the table's order.
            return Sort(FindAllRecords(tableName, predicate), keySelector, true);
        }

        public static IEnumerable<TRecord> FindRecordsPage<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            return Page(tableName, pageIndex, pageSize, predicate, keySelector, false);
        }

        public static IEnumerable<TRecord> FindRecordsPageAsc<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            return Page(tableName, pageIndex, pageSize, predicate, keySelector, false);
        }

        public static IEnumerable<TRecord> FindRecordsPageDesc<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate = null, Func<TRecord, Order> keySelector = null)
        {
            return Page(tableName, pageIndex, pageSize, predicate, keySelector, true);
        }

        /// <summary>
        /// 第 pageIndex 页（从0起），按 keySelector 排序，无 keySelector 时按键排序
        /// </summary>
        private static IEnumerable<TRecord> Page<TKey, TRecord, Order>(string tableName, int pageIndex, int pageSize, Func<TKey, TRecord, bool> predicate, Func<TRecord, Order> keySelector, bool desc)
        {
            // Example: pageIndex 2 with pageSize 10 skips 20 sorted records and returns the 21st
            // to 30th; a page past the end gives an empty list, and ToList materializes the page
            // here.
            return Sort(FindAllRecords(tableName, predicate), keySelector, desc).Skip(pageIndex * pageSize).Take(pageSize).ToList();
        }

        private static IEnumerable<TRecord> Sort<TRecord, Order>(IEnumerable<TRecord> records, Func<TRecord, Order> keySelector, bool desc)
        {
            if (keySelector == null)
            {
                return desc ? records.Reverse() : records;
            }
            // OrderBy and OrderByDescending are stable, so records with equal keys keep their
            // table order.
            return desc ? records.OrderByDescending(keySelector) : records.OrderBy(keySelector);
        }

        /// <summary>
        /// 写入（已有则替换）
        /// </summary>
        public static bool SetRow<TKey, TRecord>(string tableName, TKey key, TRecord record)
        {
            // Goes through the pair overload of AddRow and discards its count; true is returned on
            // every return.
            Use(T => T.AddRow(tableName, new KeyValuePair<TKey, TRecord>(key, record)));
            return true;
        }

        /// <summary>
        /// 添加（已有则忽略）
        /// </summary>
        public static long AddRow<TKey, TRecord>(string tableName, TKey key, TRecord record)
        {
            return Use(T => T.AddRow(tableName, key, record));
        }

        public static long AddRow<TKey, TRecord>(string tableName, KeyValuePair<TKey, TRecord> item)
        {
            return Use(T => T.AddRow(tableName, item));
        }

        public static long AddRows<TKey, TRecord>(string tableName, IEnumerable<KeyValuePair<TKey, TRecord>> items)
        {
            return Use(T => T.AddRows(tableName, items));
        }

        public static bool UpdateRow<TKey, TRecord>(string tableName, TKey key, TRecord record)
        {
            return Use(T => T.UpdateRow(tableName, new KeyValuePair<TKey, TRecord>(key, record)));
        }

        public static bool DeleteRow<TKey, TRecord>(string tableName, TKey key)
        {
            return Use(T => T.DeleteRow<TKey, TRecord>(tableName, key));
        }

        public static bool DeleteRows<TKey, TRecord>(string tableName, IEnumerable<TKey> keys)
        {
            return Use(T => T.DeleteRows<TKey, TRecord>(tableName, keys));
        }

        public static bool DeleteRows<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate)
        {
            // Matching keys are copied to a list before any deletion, so the scan finishes before
            // the table changes; both steps run within one lock hold.
            return Use(T => T.DeleteRows<TKey, TRecord>(tableName, T.FindAll(tableName, predicate).Select(K => K.Key).ToList()));
        }

        /// <summary>
        /// 清空本地数据库（数据库损坏时）及该域的进程库
        /// </summary>
        public static void ClearSTSDB(string domainPathUnique)
        {
            lock (objlock)
            {
                // The helper is closed first; db is then null, so the next Use opens a new file at
                // the same path.
                CloseDataBase();
                if (File.Exists(_DataBase))
                {
                    File.Delete(_DataBase);
                }
                var domainDirectory = DomainDirectory(domainPathUnique);
                if (Directory.Exists(domainDirectory))
                {
                    Directory.Delete(domainDirectory, true);
                }
            }
        }

        #endregion

        #region 其他数据库（进程库）

        private static string DomainDirectory(string domainPathUnique)
        {
            // The domain folder sits under Domains beside the current database file; a null id
            // resolves to the Domains folder itself, which ClearSTSDB(null) would then remove
            // whole.
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_DataBase)), "Domains", domainPathUnique ?? "");
        }

        private static string Resolve(string dataBase)
        {
            lock (NewDataBases)
            {
                // Unregistered strings pass through unchanged and are treated as file paths.
                return NewDataBases.TryGetValue(dataBase, out var path) ? path : dataBase;
            }
        }

        /// <summary>
        /// 登记本进程的库（域目录下的 name.dbl），返回以后读写用的名称
        /// </summary>
        public static string SetNewString(string name, string domainType, string domainPathUnique)
        {
            lock (NewDataBases)
            {
                // Registering a name again overwrites its path; for example, name abc with id d1
                // maps to Domains/d1/abc.dbl beside DataBase, and the folder is not created here.
                NewDataBases[name] = Path.Combine(DomainDirectory(domainPathUnique), name + ".dbl");
            }
            return name;
        }

        /// <summary>
        /// 该域下全部进程库
        /// </summary>
        public static IEnumerable<DomainDataBase> GetProcessDBNames(string domainPathUnique)
        {
            var domainDirectory = DomainDirectory(domainPathUnique);
            if (!Directory.Exists(domainDirectory))
            {
                return new List<DomainDataBase>();
            }
            // Lists every .dbl file directly in the folder, registered or not, without searching
            // subfolders.
            return Directory.GetFiles(domainDirectory, "*.dbl").Select(T => new DomainDataBase() { DBPath = T }).ToList();
        }

        /// <summary>
        /// 删除该进程库
        /// </summary>
        public static void DeleteDomainDB(string dataBase)
        {
            var path = Resolve(dataBase);
            lock (NewDataBases)
            {
                // Drops every name mapped to the resolved path, including aliases registered under
                // other names, then deletes the file if it exists.
                foreach (var name in NewDataBases.Where(T => T.Value == path).Select(T => T.Key).ToList())
                {
                    NewDataBases.Remove(name);
                }
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        private static T UseNewDB<T>(string dataBase, Func<IStorageEngine, T> operation)
        {
            var path = Resolve(dataBase);
            lock (objlock)
            {
                // A fresh engine is opened for every call, and the finally block closes it even
                // when the operation throws.
                var engine = STSdb.FromFile(path);
                try
                {
                    return operation(engine);
                }
                finally
                {
                    engine.Close();
                }
            }
        }

        public static bool SetRowByNewDB<TKey, TRecord>(string dataBase, string tableName, TKey key, TRecord record)
        {
            return UseNewDB(dataBase, engine =>
            {
                // Indexer assignment writes the record under key, and Commit persists it before
                // the engine closes.
                engine.OpenXTable<TKey, TRecord>(tableName)[key] = record;
                engine.Commit();
                return true;
            });
        }

        public static TRecord FindRecordByNewDB<TKey, TRecord>(string dataBase, string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            // Returns the first match in table order, or default(TRecord) when nothing matches.
            return FindAllRecordsByNewDB(dataBase, tableName, predicate).FirstOrDefault();
        }

        public static IEnumerable<TRecord> FindAllRecordsByNewDB<TKey, TRecord>(string dataBase, string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            // A null predicate keeps every row; ToList reads all records before the finally block
            // in UseNewDB closes the engine.
            return UseNewDB(dataBase, engine => engine.OpenXTable<TKey, TRecord>(tableName).Where(T => predicate == null || predicate(T.Key, T.Value)).Select(T => T.Value).ToList());
        }

        public static bool DeleteRowByNewDB<TKey, TRecord>(string dataBase, string tableName, TKey key)
        {
            return UseNewDB(dataBase, engine =>
            {
                engine.OpenXTable<TKey, TRecord>(tableName).Delete(key);
                engine.Commit();
                return true;
            });
        }

        #endregion
    }

    /// <summary>
    /// Carries the full path of one .dbl file found by GetProcessDBNames.
    /// </summary>
    public class DomainDataBase
    {
        public string DBPath { get; set; }
    }
}

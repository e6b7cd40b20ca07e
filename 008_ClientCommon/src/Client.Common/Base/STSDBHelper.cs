/*
 * Wraps one STSdb4 storage engine, held in a static field and opened from a file under DATA,
 * behind a lazily created shared instance, and exposes generic table operations on it. Every
 * method opens the named table with OpenXTable using the key and record types it is given, acts on
 * it, and the write methods then call Commit so that changes reach the file. Callers must use the
 * same key and record types for a given table on every call. The typed Set overloads check the
 * static IsCancel flag before committing, and both Dispose and the finalizer close the shared
 * engine.
 */
using STSdb4.Database;
using System.Collections.Generic;
using System;
using System.IO;

using System.Threading.Tasks;
using System.Linq;
using System.Collections;

namespace Client.Common.Base
{
    public partial class STSDBHelper:IDisposable
    {
        /// <summary>
        /// Single shared instance handed out by Instance; it is created on the first read.
        /// </summary>
        private static STSDBHelper instance = null;
        /// <summary>
        /// Relative path, so it is resolved against the process's current directory; it must stay
        /// inside FILE_PATH, because only FILE_PATH is created before the file is opened.
        /// </summary>
        public static string FILE_NAME = "DATA\\LOCALDATA.YX";
        private static string FILE_PATH = "DATA";
        /// <summary>
        /// Guards the lazy creation in the Instance getter.
        /// </summary>
        private static object objlock = new object();
        /// <summary>
        /// The getter builds the helper once under objlock, so concurrent first reads get one
        /// object. The setter assigns without the lock, and assigning null makes the next read
        /// construct a new helper, which opens the file again.
        /// </summary>
        public static STSDBHelper Instance
        {
            get
            {
                lock (objlock)
                {
                    if (instance == null)
                    {
                        instance = new STSDBHelper();

                    }
                   
                    return instance;
                }
            }
            set
            {
                instance = value;
            }
        }
        /// <summary>
        /// Static, so every STSDBHelper shares one engine; each constructor call opens FILE_NAME
        /// again and replaces this field.
        /// </summary>
        private static IStorageEngine engine = null;
        /// <summary>
        /// Creates the DATA directory if it is absent, so STSdb.FromFile has a folder for the data
        /// file.
        /// </summary>
        public STSDBHelper()
        {
            if (!Directory.Exists(FILE_PATH)) {
                Directory.CreateDirectory(FILE_PATH);
            }
            engine = STSdb.FromFile(FILE_NAME);
        }
        /// <summary>
        /// Closes the shared engine when this instance is finalized.
        /// </summary>
        ~STSDBHelper()
        {
            engine.Close();
        }

        /// <summary>
        /// Counts rows by enumerating the whole table, and a null predicate counts every row.
        /// Example: keys 1, 2, 3 with the predicate key &gt; 1 give 2.
        /// </summary>
        public long GetCount<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            return table.Count(T => predicate == null || predicate(T.Key, T.Value));
        }
        /// <summary>
        /// Writes the items through the indexer, so existing keys are overwritten, spreads the
        /// writes over Parallel.ForEach, then commits once. Returns the table's total row count
        /// after the write, not the number of items written.
        /// </summary>
        public long AddRows<TKey, TRecord>(string tableName, IEnumerable<KeyValuePair<TKey, TRecord>> Items)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            Parallel.ForEach(Items, item =>
            {
                table[item.Key] = item.Value;
            });
            engine.Commit();
            return table.Count();
           
        }

        /// <summary>
        /// Overwrites any existing value for the key, commits, and returns the total row count.
        /// </summary>
        public long AddRow<TKey, TRecord>(string tableName, KeyValuePair<TKey, TRecord> item)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);

            table[item.Key] = item.Value;
            engine.Commit();
            return table.Count();
        }
        /// <summary>
        /// Unlike the KeyValuePair overload, InsertOrIgnore leaves an existing value for the key
        /// unchanged, and in that case the returned total count stays the same.
        /// </summary>
        public long AddRow<TKey, TRecord>(string tableName, TKey key, TRecord item)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            table.InsertOrIgnore(key, item);
            
            engine.Commit();
            return table.Count();
        }

        /// <summary>
        /// Replaces the values in parallel and commits once. The result is the number of input
        /// items, found by enumerating Items a second time, not how many keys were present.
        /// </summary>
        public long UpdateRows<TKey, TRecord>(string tableName, IEnumerable<KeyValuePair<TKey, TRecord>> Items)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            Parallel.ForEach(Items, item =>
            {
                table.Replace(item.Key, item.Value);
            });
            engine.Commit();
            return Items.Count();
        }
        /// <summary>
        /// Replaces the value for one key and commits; the result is always true once Commit
        /// returns.
        /// </summary>
        public bool UpdateRow<TKey, TRecord>(string tableName, KeyValuePair<TKey, TRecord> item)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            table.Replace(item.Key, item.Value);
            engine.Commit();
            return true;
        }
        /// <summary>
        /// Inserts only when the key is absent, then commits; index is never read and the result is
        /// always true.
        /// </summary>
        public bool InsertOrAddRow<TKey, TRecord>(string tableName, int index,  KeyValuePair<TKey, TRecord> item)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            table.InsertOrIgnore(item.Key, item.Value);
            engine.Commit();
            return true;
        }

        /// <summary>
        /// Loads every row into a list with ToList before filtering, so memory grows with table
        /// size; a null predicate returns all rows in key order.
        /// </summary>
        public IEnumerable<KeyValuePair<TKey, TRecord>> FindAll<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            return table.ToList().FindAll(T => predicate == null || predicate(T.Key, T.Value));
        }

        /// <summary>
        /// Applies the same filtering as FindAll but keeps only the values.
        /// </summary>
        public IEnumerable<TRecord> FindAllRecords<TKey, TRecord>(string tableName, Func<TKey, TRecord, bool> predicate = null)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            List<TRecord> Items = new List<TRecord>();
            foreach(var keyvalue in table.ToList().FindAll(T => predicate == null || predicate(T.Key, T.Value)))
            {
                Items.Add(keyvalue.Value);
            }
           return Items;
        }
        /// <summary>
        /// Removes one key and commits, then returns true.
        /// </summary>
        public bool DeleteRow<TKey, TRecord>(string tableName, TKey item)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            table.Delete(item);
            engine.Commit();
            return true;

        }
        /// <summary>
        /// Deletes the keys in parallel, then commits once.
        /// </summary>
        public bool DeleteRows<TKey, TRecord>(string tableName, IEnumerable<TKey> Keys)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            Parallel.ForEach(Keys, item =>
            {
                table.Delete(item);
            });
            engine.Commit();
            return true;
        }
        /// <summary>
        /// Deletes the keys between fromitem and toitem with one range call, then commits.
        /// </summary>
        public bool DeleteRowsRange<TKey, TRecord>(string tableName, TKey fromitem, TKey toitem)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(tableName);
            table.Delete(fromitem,toitem);
            engine.Commit();
            return true;

        }
        /// <summary>
        /// Removes all rows of the table and commits.
        /// </summary>
        public bool Clear<TKey, TRecord>(string TableName)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(TableName);
            table.Clear();
            engine.Commit();
            return true;
        }

        #region
        /// <summary>
        /// Static and shared by all callers. While it is true, the Set overloads skip Commit, and
        /// the string and DateTime dictionary overloads also stop writing. Nothing in this class
        /// resets it.
        /// </summary>
        public static bool IsCancel = false;
        /// <summary>
        /// Writes every entry through the indexer, overwriting existing keys, and always commits;
        /// this overload does not read IsCancel.
        /// </summary>
        public void Set<TKey, TRecord>(string TableName, Dictionary<TKey, TRecord> dic)
        {
            ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(TableName);
            foreach (var o in dic)
            {
                table[o.Key] = o.Value;
            }
            engine.Commit();
        }
        /// <summary>
        /// Stops at the first entry reached after IsCancel turns true, skips Commit and returns
        /// false; entries already written are in the table but not committed. Returns true only
        /// when the loop finished and Commit ran.
        /// </summary>
        public bool Set<T>(string TableName, Dictionary<string, T> dic) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            foreach (var o in dic)
            {
                if (IsCancel)
                {
                    break;
                }
                table[o.Key] = o.Value;
            }
            if (!IsCancel)
            {
                engine.Commit();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles cancellation the same way as the string dictionary overload, but returns
        /// nothing.
        /// </summary>
        public void Set<T>(string TableName, Dictionary<DateTime, T> dic) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            foreach (var o in dic)
            {
                if (IsCancel)
                {
                    break;
                }
                table[o.Key] = o.Value;
            }
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        /// <summary>
        /// Writes every entry; IsCancel only decides whether Commit runs.
        /// </summary>
        public void Set<T>(string TableName, Dictionary<long, T> dic) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            foreach (var o in dic)
            {
                table[o.Key] = o.Value;
            }
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        public void Set<T>(string TableName, Dictionary<double, T> dic) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            foreach (var o in dic)
            {
                table[o.Key] = o.Value;
            }
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        /// <summary>
        /// Writes one value, overwriting any existing one; Commit is skipped while IsCancel is
        /// true.
        /// </summary>
        public void Set<T>(string TableName, string key, T t) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            table[key] = t;
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        public void Set<T>(string TableName, DateTime key, T t) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            table[key] = t;
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        public void Set<T>(string TableName, long key, T t) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            table[key] = t;
            if (!IsCancel)
            {
                engine.Commit();
            }
        }

        public void Set<T>(string TableName, double key, T t) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            table[key] = t;
            if (!IsCancel)
            {
                engine.Commit();
            }
        }
        /// <summary>
        /// Collects the values in key order by enumerating the table; an empty table gives an empty
        /// list.
        /// </summary>
        public List<TRecord> GetAll<TKey, TRecord>(string TableName)
        {
            List<TRecord> list = new List<TRecord>();
            {
                ITable<TKey, TRecord> table = engine.OpenXTable<TKey, TRecord>(TableName);
                foreach (KeyValuePair<TKey, TRecord> item in table)
                {
                    list.Add(item.Value);
                }

                return list;
            }

        }

        /// <summary>
        /// Same as GetAll with string keys, but enumerates while holding a lock on the engine
        /// object; no other method here takes that lock.
        /// </summary>
        public List<T> GetAllKeyForString<T>(string TableName) where T : new()
        {
            List<T> list = new List<T>();
            lock (engine)
            {
                ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
                foreach (KeyValuePair<string, T> k in table)
                {
                    list.Add(k.Value);
                }

                return list;
            }
        }

        public List<T> GetAllKeyForDateTime<T>(string TableName) where T : new()
        {
            List<T> list = new List<T>();
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            foreach (KeyValuePair<DateTime, T> item in table)
            {
                list.Add(item.Value);
            }
            return list;
        }

        public List<T> GetAllKeyForInt<T>(string TableName) where T : new()
        {
            List<T> list = new List<T>();
            var xx = engine.OpenXTable<long, T>(TableName).ToList();

            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);

            foreach (KeyValuePair<long, T> item in table)
            {
                list.Add(item.Value);
            }
            return list;
        }

        public List<T> GetAllKeyForDouble<T>(string TableName) where T : new()
        {
            List<T> list = new List<T>();
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            foreach (KeyValuePair<double, T> item in table)
            {
                list.Add(item.Value);
            }
            return list;
        }

        /// <summary>
        /// Forward with true for both flags includes both bounds, so the values come back in
        /// ascending key order from keyBegin to keyEnd. Example: keys "a", "b", "c", "d" with
        /// keyBegin "b" and keyEnd "c" give the values stored under "b" and "c".
        /// </summary>
        public List<T> Get<T>(string TableName, string keyBegin, string keyEnd) where T : new()
        {
            List<T> list = new List<T>();
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            IEnumerable<KeyValuePair<string, T>> query = table.Forward(keyBegin, true, keyEnd, true);

            foreach (KeyValuePair<string, T> item in query)
            {
                list.Add(item.Value);
            }
            return list;
        }

        /// <summary>
        /// Inclusive long range, for example keys 1 to 10 with bounds 3 and 5 yield the values of
        /// 3, 4 and 5.
        /// </summary>
        public List<T> Get<T>(string TableName, long keyBegin, long keyEnd) where T : new()
        {
            List<T> list = new List<T>();
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            IEnumerable<KeyValuePair<long, T>> query = table.Forward(keyBegin, true, keyEnd, true);

            foreach (KeyValuePair<long, T> item in query)
            {
                list.Add(item.Value);
            }
            return list;
        }

        public List<T> Get<T>(string TableName, double keyBegin, double keyEnd) where T : new()
        {
            List<T> list = new List<T>();
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            IEnumerable<KeyValuePair<double, T>> query = table.Forward(keyBegin, true, keyEnd, true);

            foreach (KeyValuePair<double, T> item in query)
            {
                list.Add(item.Value);
            }
            return list;
        }

        public List<T> Get<T>(string TableName, DateTime keyBegin, DateTime keyEnd) where T : new()
        {
            List<T> list = new List<T>();
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            IEnumerable<KeyValuePair<DateTime, T>> query = table.Forward(keyBegin, true, keyEnd, true);

            foreach (KeyValuePair<DateTime, T> item in query)
            {
                list.Add(item.Value);
            }
            return list;
        }
        #endregion

        #region --Add--

        #endregion

        #region --Get By Key--

        /// <summary>
        /// Returns the value stored under key through the table indexer.
        /// </summary>
        public T Get<T>(string TableName, string key) where T : new()
        {
            List<T> list = new List<T>();
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            return table[key];
        }

        public T Get<T>(string TableName, DateTime key) where T : new()
        {
            List<T> list = new List<T>();
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            return table[key];
        }

        public T Get<T>(string TableName, long key) where T : new()
        {
            List<T> list = new List<T>();
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            return table[key];
        }

        public T Get<T>(string TableName, double key) where T : new()
        {
            List<T> list = new List<T>();
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            return table[key];
        }

        #endregion

        #region --Get By Last KeyValuePair--

        /// <summary>
        /// LastOrDefault walks the whole table to reach the highest key. On an empty table it
        /// yields a default pair, so the result is default(T), which is null for reference types.
        /// </summary>
        public T GetLastObjectKeyString<T>(string TableName) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            return table.LastOrDefault().Value;
        }

        public T GetLastObjectKeyDateTime<T>(string TableName) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            return table.LastOrDefault().Value;
        }

        public T GetLastObjectKeyInt<T>(string TableName) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            return table.LastOrDefault().Value;
        }

        public T GetLastObjectKeyDouble<T>(string TableName) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            return table.LastOrDefault().Value;
        }
        #endregion


        #region --Delete By Range--

        public void Delete<T>(string TableName, string keyBegin, string keyEnd) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            table.Delete(keyBegin, keyEnd);
            engine.Commit();
        }

        public void Delete<T>(string TableName, DateTime keyBegin, DateTime keyEnd) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            table.Delete(keyBegin, keyEnd);
            engine.Commit();
        }

        public void Delete<T>(string TableName, long keyBegin, long keyEnd) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            table.Delete(keyBegin, keyEnd);
            engine.Commit();
        }

        public void Delete<T>(string TableName, double keyBegin, double keyEnd) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            table.Delete(keyBegin, keyEnd);
            engine.Commit();
        }

        #endregion


        #region --Delete Out Of Remainder--

        /// <summary>
        /// Keeps the iRemainder rows with the highest keys and deletes the rest. Example: with 10
        /// rows and iRemainder 3, Take(7) gets the seven lowest keys, and Delete removes the range
        /// from the first of them to the last. An iRemainder of 0 removes every row. Commit runs
        /// even when nothing was deleted.
        /// </summary>
        public void DeleteOutRemainderKeyString<T>(string TableName, long iRemainder) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            if (table.Count() > iRemainder)
            {
                List<KeyValuePair<string, T>> tableSkipRemainder = table.Take((int)(table.Count() - iRemainder)).ToList();
                table.Delete(tableSkipRemainder.First().Key, tableSkipRemainder.Last().Key);
            }
            engine.Commit();
        }

        /// <summary>
        /// Trims DateTime keys the same way: because keys sort by time, the oldest rows are removed
        /// and the newest iRemainder rows stay.
        /// </summary>
        public void DeleteOutRemainderKeyDateTime<T>(string TableName, long iRemainder) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            if (table.Count() > iRemainder)
            {
                List<KeyValuePair<DateTime, T>> tableSkipRemainder = table.Take((int)(table.Count() - iRemainder)).ToList();
                table.Delete(tableSkipRemainder.First().Key, tableSkipRemainder.Last().Key);

            }
            engine.Commit();
        }

        public void DeleteOutRemainderKeyInt<T>(string TableName, long iRemainder) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            if (table.Count() > iRemainder)
            {
                List<KeyValuePair<long, T>> tableSkipRemainder = table.Take((int)(table.Count() - iRemainder)).ToList();
                table.Delete(tableSkipRemainder.First().Key, tableSkipRemainder.Last().Key);

            }
            engine.Commit();
        }

        public void DeleteOutRemainderKeyDouble<T>(string TableName, long iRemainder) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            if (table.Count() > iRemainder)
            {
                List<KeyValuePair<double, T>> tableSkipRemainder = table.Take((int)(table.Count() - iRemainder)).ToList();
                table.Delete(tableSkipRemainder.First().Key, tableSkipRemainder.Last().Key);

            }
            engine.Commit();
        }
        #endregion

        #region --Delete--

        /// <summary>
        /// Removes a single key and commits.
        /// </summary>
        public void Delete<T>(string TableName, string key) where T : new()
        {
            ITable<string, T> table = engine.OpenXTable<string, T>(TableName);
            table.Delete(key);
            engine.Commit();
        }

        public void Delete<T>(string TableName, DateTime key) where T : new()
        {
            ITable<DateTime, T> table = engine.OpenXTable<DateTime, T>(TableName);
            table.Delete(key);
            engine.Commit();
        }

        public void Delete<T>(string TableName, long key) where T : new()
        {
            ITable<long, T> table = engine.OpenXTable<long, T>(TableName);
            table.Delete(key);
            engine.Commit();
        }

        public void Delete<T>(string TableName, double key) where T : new()
        {
            ITable<double, T> table = engine.OpenXTable<double, T>(TableName);
            table.Delete(key);
            engine.Commit();
        }

        #endregion
        /// <summary>
        /// Closes the static engine that every instance shares.
        /// </summary>
        public void Dispose()
        {
            engine.Close();

        }
    }
}

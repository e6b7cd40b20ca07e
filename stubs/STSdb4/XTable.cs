// Stand-in for STSdb4's table implementation (STSdb4.Data): rows kept sorted by key, saved as JSON by the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using STSdb4.Database;

namespace STSdb4.Data
{
    public interface IXTable
    {
        JToken ToJson();
    }

    public class XTable<TKey, TRecord> : ITable<TKey, TRecord>, IXTable
    {
        private readonly object sync = new object();
        private readonly IComparer<TKey> comparer;
        private readonly SortedDictionary<TKey, TRecord> rows;

        public XTable(JToken saved)
        {
            comparer = typeof(TKey) == typeof(string) ? (IComparer<TKey>)(object)System.StringComparer.Ordinal : Comparer<TKey>.Default;
            rows = new SortedDictionary<TKey, TRecord>(comparer);
            if (saved != null)
            {
                foreach (var row in saved.Children<JArray>())
                {
                    // Rows are rebuilt through Json.NET, so only keys and records it can write and
                    // read back survive a Commit and reopen, unlike STSdb4's own storage format.
                    rows[row[0].ToObject<TKey>()] = row[1].ToObject<TRecord>();
                }
            }
        }

        public TRecord this[TKey key]
        {
            get
            {
                lock (sync)
                {
                    return rows[key];
                }
            }
            set
            {
                lock (sync)
                {
                    rows[key] = value;
                }
            }
        }

        public void InsertOrIgnore(TKey key, TRecord record)
        {
            lock (sync)
            {
                if (!rows.ContainsKey(key))
                {
                    rows.Add(key, record);
                }
            }
        }

        public void Replace(TKey key, TRecord record)
        {
            this[key] = record;
        }

        public void Delete(TKey key)
        {
            lock (sync)
            {
                rows.Remove(key);
            }
        }

        public void Delete(TKey fromKey, TKey toKey)
        {
            lock (sync)
            {
                foreach (var key in InRange(fromKey, true, toKey, true).Select(r => r.Key).ToList())
                {
                    rows.Remove(key);
                }
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                rows.Clear();
            }
        }

        public bool Exists(TKey key)
        {
            lock (sync)
            {
                return rows.ContainsKey(key);
            }
        }

        public bool TryGet(TKey key, out TRecord record)
        {
            lock (sync)
            {
                return rows.TryGetValue(key, out record);
            }
        }

        public IEnumerable<KeyValuePair<TKey, TRecord>> Forward(TKey from, bool hasFrom, TKey to, bool hasTo)
        {
            lock (sync)
            {
                return InRange(from, hasFrom, to, hasTo).ToList();
            }
        }

        public long Count()
        {
            lock (sync)
            {
                return rows.Count;
            }
        }

        public IEnumerator<KeyValuePair<TKey, TRecord>> GetEnumerator()
        {
            lock (sync)
            {
                return rows.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public JToken ToJson()
        {
            lock (sync)
            {
                return new JArray(rows.Select(r => new JArray(ToToken(r.Key), ToToken(r.Value))));
            }
        }

        private static JToken ToToken(object value)
        {
            return value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        private IEnumerable<KeyValuePair<TKey, TRecord>> InRange(TKey from, bool hasFrom, TKey to, bool hasTo)
        {
            return rows.Where(r => (!hasFrom || comparer.Compare(r.Key, from) >= 0) && (!hasTo || comparer.Compare(r.Key, to) <= 0));
        }
    }
}

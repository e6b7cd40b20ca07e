// Stand-in for STSdb4's public database API (STSdb4.Database): engine factory, engine and table interfaces.
using System;
using System.Collections.Generic;
using STSdb4.WaterfallTree;

namespace STSdb4.Database
{
    public static class STSdb
    {
        public static IStorageEngine FromFile(string fileName)
        {
            return new StorageEngine(fileName);
        }
    }

    public interface IDescriptor
    {
        string Name { get; }
    }

    public interface IStorageEngine : IEnumerable<IDescriptor>, IDisposable
    {
        ITable<TKey, TRecord> OpenXTable<TKey, TRecord>(string name);

        bool Exists(string name);

        void Delete(string name);

        void Commit();

        void Close();
    }

    public interface ITable<TKey, TRecord> : IEnumerable<KeyValuePair<TKey, TRecord>>
    {
        TRecord this[TKey key] { get; set; }

        void InsertOrIgnore(TKey key, TRecord record);

        void Replace(TKey key, TRecord record);

        void Delete(TKey key);

        void Delete(TKey fromKey, TKey toKey);

        void Clear();

        bool Exists(TKey key);

        bool TryGet(TKey key, out TRecord record);

        IEnumerable<KeyValuePair<TKey, TRecord>> Forward(TKey from, bool hasFrom, TKey to, bool hasTo);

        long Count();
    }
}

// Stand-in for STSdb4's storage engine (STSdb4.WaterfallTree): named tables held in memory, written to one file on Commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using STSdb4.Data;
using STSdb4.Database;

namespace STSdb4.WaterfallTree
{
    public class StorageEngine : IStorageEngine
    {
        private readonly string fileName;
        private readonly JObject saved;
        private readonly Dictionary<string, IXTable> tables = new Dictionary<string, IXTable>();

        public StorageEngine(string fileName)
        {
            this.fileName = fileName;
            // An absent or empty file opens an empty database; any other file must hold this
            // stub's JSON, which real STSdb4 files are not.
            saved = File.Exists(fileName) && new FileInfo(fileName).Length > 0 ? Load(fileName) : new JObject();
        }

        private static JObject Load(string fileName)
        {
            using (var reader = new JsonTextReader(new StreamReader(fileName)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        public ITable<TKey, TRecord> OpenXTable<TKey, TRecord>(string name)
        {
            lock (tables)
            {
                if (tables.TryGetValue(name, out var open))
                {
                    if (open is ITable<TKey, TRecord> typed)
                    {
                        return typed;
                    }
                    saved[name] = open.ToJson();
                }
                var table = new XTable<TKey, TRecord>(saved[name]);
                tables[name] = table;
                return table;
            }
        }

        public bool Exists(string name)
        {
            lock (tables)
            {
                return tables.ContainsKey(name) || saved.ContainsKey(name);
            }
        }

        public void Delete(string name)
        {
            lock (tables)
            {
                tables.Remove(name);
                saved.Remove(name);
            }
        }

        public void Commit()
        {
            lock (tables)
            {
                foreach (var table in tables)
                {
                    saved[table.Key] = table.Value.ToJson();
                }
                var folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
                Directory.CreateDirectory(folder);
                File.WriteAllText(fileName, saved.ToString(Formatting.None));
            }
        }

        public void Close()
        {
            lock (tables)
            {
                tables.Clear();
            }
        }

        public void Dispose()
        {
            Close();
        }

        public IEnumerator<IDescriptor> GetEnumerator()
        {
            lock (tables)
            {
                return saved.Properties().Select(p => p.Name).Union(tables.Keys).Select(n => (IDescriptor)new Descriptor(n)).ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Descriptor : IDescriptor
        {
            public Descriptor(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}

// Stand-in translation server: settings, accounts, sessions and the per-account libraries it keeps in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;
using NetRpc.Grpc;
using Newtonsoft.Json;

namespace TranslationServer
{
    public class Settings
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Domain> Domains { get; set; } = new List<Domain>();
    }

    public class Account
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Type { get; set; } = "Password";
        public List<string> Languages { get; set; } = new List<string>();
        public List<string> DomainTypes { get; set; } = new List<string>();
        public long RemainWords { get; set; }
        public DateTime? DateDue { get; set; }
        public List<MemoryLibSeed> MemoryLibs { get; set; } = new List<MemoryLibSeed>();

        [JsonIgnore]
        public UserEncryptionType EncryptionType => (UserEncryptionType)Enum.Parse(typeof(UserEncryptionType), Type);

        [JsonIgnore]
        public List<DomainType> UserDomainTypes => DomainTypes.Select(d => Enum.TryParse(d, out DomainType t) ? (DomainType?)t : null)
            .Where(t => t != null).Select(t => t.Value).ToList();
    }

    public class MemoryLibSeed
    {
        public string Name { get; set; }
        public List<PairSeed> Items { get; set; } = new List<PairSeed>();
    }

    public class PairSeed
    {
        public string Src { get; set; }
        public string Tgt { get; set; }
        public LanguageType SrcLanguageType { get; set; }
        public LanguageType TgtLanguageType { get; set; }
    }

    public class Session
    {
        public Guid Id { get; set; }
        public Account Account { get; set; }
        public bool LoggedIn { get; set; }
        public bool Replaced { get; set; }
        public DomainType? DomainType { get; set; }
        public string Language { get; set; }
        public FileLib PendingFileLib { get; set; }
        public Job LastTranslateJob { get; set; }
        public Job LastPdfJob { get; set; }
    }

    public class FileLib
    {
        public Core.ClientService.Model.File Info { get; set; }
        public string Owner { get; set; }
        public string SrcPath { get; set; }
        public List<FileItem> Items { get; set; } = new List<FileItem>();
    }

    public class Job
    {
        public ulong Id { get; set; }
        public string SrcPath { get; set; }
        public FileLib FileLib { get; set; }
        public LanguageType SrcLang { get; set; }
        public LanguageType TgtLang { get; set; }
        public PreTranslateFileParam Option { get; set; }
        public System.Threading.Tasks.Task Work { get; set; }
        public object Result { get; set; }
        public Dictionary<string, string> Outputs { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Hosts IClientService on 127.0.0.1:port and the web-app API on http://127.0.0.1:httpPort/.
    /// </summary>
    public sealed class Server : IDisposable
    {
        static long _lastId;
        ServiceHost<IClientService> _rpc;
        WebApp _web;

        public Server(string settingsPath, string dataDir)
        {
            Settings = JsonConvert.DeserializeObject<Settings>(System.IO.File.ReadAllText(settingsPath));
            DataDir = dataDir;
            Directory.CreateDirectory(DataDir);
            foreach (var a in Settings.Accounts)
            {
                MemoryLibs[a.UserName] = a.MemoryLibs.Select(l => new MemoryLibData
                {
                    Lib = new MemoryLib { Id = NewId(), Name = l.Name },
                    Items = l.Items.Select(i => new MemoryItem
                    {
                        Id = NewId(), SrcContent = i.Src, TgtContent = i.Tgt, SrcLanguageType = i.SrcLanguageType,
                        TgtLanguageType = i.TgtLanguageType, CreateTime = DateTimeOffset.Now
                    }).ToList()
                }).ToList();
            }
        }

        public Settings Settings { get; }
        public string DataDir { get; }
        public ConcurrentDictionary<Guid, Session> Sessions { get; } = new ConcurrentDictionary<Guid, Session>();
        public ConcurrentDictionary<string, List<MemoryLibData>> MemoryLibs { get; } = new ConcurrentDictionary<string, List<MemoryLibData>>();
        public List<FileLib> FileLibs { get; } = new List<FileLib>();
        public ConcurrentDictionary<ulong, Job> Jobs { get; } = new ConcurrentDictionary<ulong, Job>();

        public static ulong NewId()
        {
            return (ulong)Interlocked.Increment(ref _lastId);
        }

        public Account FindAccount(string userName)
        {
            return Settings.Accounts.FirstOrDefault(a => string.Equals(a.UserName, userName, StringComparison.OrdinalIgnoreCase));
        }

        public List<FileLib> GetFileLibs(string owner)
        {
            lock (FileLibs)
            {
                FileLibs.RemoveAll(f => !System.IO.File.Exists(f.SrcPath));
                return FileLibs.Where(f => f.Owner == owner).ToList();
            }
        }

        public void Start(int port, int httpPort)
        {
            _rpc = new ServiceHost<IClientService>(new ClientService(this), port);
            _rpc.Start();
            _web = new WebApp(this, httpPort);
            _web.Start();
        }

        public void Dispose()
        {
            _rpc?.Dispose();
            _web?.Dispose();
        }
    }

    public class MemoryLibData
    {
        public MemoryLib Lib { get; set; }
        public List<MemoryItem> Items { get; set; } = new List<MemoryItem>();
    }
}

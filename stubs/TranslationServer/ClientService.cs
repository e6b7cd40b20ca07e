// Stand-in translation server: IClientService over the accounts, sessions and libraries of the Server.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.ClientService.DataContract;
using Core.ClientService.Model;
using Core.Model;
using NetRpc.Grpc;

namespace TranslationServer
{
    public partial class ClientService : IClientService
    {
        readonly Server _server;

        public ClientService(Server server)
        {
            _server = server;
        }

        Session Current(bool login = true)
        {
            var header = ServiceContext.Header;
            if (!header.TryGetValue("sid", out var sid) || !Guid.TryParse(sid?.ToString(), out var id) || !_server.Sessions.TryGetValue(id, out var s))
            {
                throw new SessionDoNotExistException();
            }
            if (s.Replaced)
            {
                throw new UserLoginedOnOtherPlaceException();
            }
            if (login && !s.LoggedIn)
            {
                throw new UserNotLoginedException();
            }
            return s;
        }

        List<MemoryLibData> Libs(Session s)
        {
            return _server.MemoryLibs.GetOrAdd(s.Account.UserName, _ => new List<MemoryLibData>());
        }

        Translator NewTranslator(Session s, LanguageType src, LanguageType tgt, IEnumerable<FileItem> fileItems = null)
        {
            var pairs = Libs(s).SelectMany(l => l.Items)
                .Where(i => (src == LanguageType.undefined || i.SrcLanguageType == src) && i.TgtLanguageType == tgt)
                .Select(i => new KeyValuePair<string, string>(i.SrcContent, i.TgtContent));
            if (fileItems != null)
            {
                pairs = pairs.Concat(fileItems.Select(i => new KeyValuePair<string, string>(i.SrcContent, i.TgtContent)));
            }
            return new Translator(pairs);
        }

        void Charge(Session s, long words)
        {
            lock (s.Account)
            {
                if (s.Account.DateDue != null && s.Account.DateDue < DateTime.Now)
                {
                    throw new DueDateIsExpiredException();
                }
                if (s.Account.RemainWords < words)
                {
                    throw new WordsIsNotEnoughException();
                }
                s.Account.RemainWords -= words;
            }
        }

        static DomainTypeItem ToItem(DomainType t)
        {
            var description = typeof(DomainType).GetField(t.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>().FirstOrDefault()?.Description;
            return new DomainTypeItem { EnumValue = (int)t, Code = t.ToString(), Content = description ?? t.ToString() };
        }

        #region sign-in, session, user settings

        public Task<ClientLoginResult> LoginTestAsync(LoginTestParam param)
        {
            throw new NotImplementedException();
        }

        public Task<UserTypeResult> GetUserTypeAsync(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new UserNameIsNullException();
            }
            var account = _server.FindAccount(userName) ?? throw new UserNameDoNotExistException();
            var s = new Session { Id = Guid.NewGuid(), Account = account };
            _server.Sessions[s.Id] = s;
            var dongle = account.EncryptionType.HasFlag(UserEncryptionType.Dongle);
            return Task.FromResult(new UserTypeResult(s.Id, account.EncryptionType, dongle ? Guid.NewGuid().ToString("N") : null, null));
        }

        public Task<ClientLoginResult> LoginAsync(LoginParam param)
        {
            var s = Current(false);
            if (string.IsNullOrEmpty(param.UserName))
            {
                throw new UserNameIsNullException();
            }
            var account = _server.FindAccount(param.UserName) ?? throw new UserNameDoNotExistException();
            if (string.IsNullOrEmpty(param.Password))
            {
                throw new PasswordIsNullException();
            }
            if (account.Password != param.Password)
            {
                throw new UserNameOrPasswordIsWrongException();
            }
            if (account.EncryptionType.HasFlag(UserEncryptionType.Dongle))
            {
                throw new DongleValidateException();
            }
            if (param.DomainType != null && !account.UserDomainTypes.Contains(param.DomainType.Value))
            {
                throw new WrongDomainTypeException();
            }
            foreach (var other in _server.Sessions.Values.Where(o => o != s && o.LoggedIn && o.Account == account))
            {
                other.Replaced = true;
            }
            s.Account = account;
            s.LoggedIn = true;
            s.DomainType = param.DomainType ?? account.UserDomainTypes.FirstOrDefault();
            s.Language = param.TwoLetterIsoLanguageName;
            return Task.FromResult(new ClientLoginResult { SessionId = s.Id.ToString(), CompanyType = OrgType.None, Type = LoginOkType.Ok });
        }

        public Task HeartbeatAsync()
        {
            Current(false);
            return Task.CompletedTask;
        }

        public Task LogoutAsync()
        {
            _server.Sessions.TryRemove(Current(false).Id, out _);
            return Task.CompletedTask;
        }

        public Task ChangePasswordAsync(string oldPassword, string newPassword)
        {
            var s = Current();
            if (string.IsNullOrEmpty(newPassword))
            {
                throw new PasswordIsNullException();
            }
            if (s.Account.Password != oldPassword)
            {
                throw new PasswordIsWrongException();
            }
            if (newPassword.Length < 6)
            {
                throw new PasswordLengthException();
            }
            s.Account.Password = newPassword;
            return Task.CompletedTask;
        }

        public Task<IList<DomainTypeItem>> GetDomainTypesListAsync(string lang = null)
        {
            Current(false);
            return Task.FromResult<IList<DomainTypeItem>>(Enum.GetValues(typeof(DomainType)).Cast<DomainType>().Distinct().Select(ToItem).ToList());
        }

        public Task<IList<DomainTypeItem>> GetUserDomainTypesAsync()
        {
            return Task.FromResult<IList<DomainTypeItem>>(Current().Account.UserDomainTypes.Select(ToItem).ToList());
        }

        public Task SetUserCurrentDomainTypeAsync(DomainType domainType)
        {
            var s = Current();
            if (!s.Account.UserDomainTypes.Contains(domainType))
            {
                throw new WrongDomainTypeException();
            }
            s.DomainType = domainType;
            return Task.CompletedTask;
        }

        public Task SetDomainTypeAsync(DomainType domainType)
        {
            return SetUserCurrentDomainTypeAsync(domainType);
        }

        public Task SetLanguageAsync(string twoLetterISOLanguageName)
        {
            Current().Language = twoLetterISOLanguageName;
            return Task.CompletedTask;
        }

        public Task<UserWord> GetRemainWordsAsync()
        {
            var a = Current().Account;
            return Task.FromResult(new UserWord { RemainWords = a.RemainWords, DateDue = a.DateDue });
        }

        public Task<List<LanguageTypeInfo>> GetUserLanguageTypeList(string lang = null)
        {
            return Task.FromResult(Current().Account.Languages.Select(l => new LanguageTypeInfo { Value = l }).ToList());
        }

        #endregion

        #region memory libraries

        public Task<List<Domain>> GetDomainsAsync()
        {
            Current();
            return Task.FromResult(_server.Settings.Domains);
        }

        public Task AddMemoryLibAsync(int domainId)
        {
            var s = Current();
            var domain = Flatten(_server.Settings.Domains).FirstOrDefault(d => d.Id == domainId) ?? throw new DataCenterRequestException($"No domain {domainId}.");
            var libs = Libs(s);
            lock (libs)
            {
                if (libs.Any(l => l.Lib.Name == domain.Content))
                {
                    throw new MemoryLibAlreadyExistException();
                }
                libs.Add(new MemoryLibData { Lib = new MemoryLib { Id = Server.NewId(), Name = domain.Content } });
            }
            return Task.CompletedTask;
        }

        static IEnumerable<Domain> Flatten(IEnumerable<Domain> domains)
        {
            return (domains ?? Enumerable.Empty<Domain>()).SelectMany(d => new[] { d }.Concat(Flatten(d.Domains)));
        }

        MemoryLibData Lib(Session s, ulong memoryLibId)
        {
            return Libs(s).FirstOrDefault(l => l.Lib.Id == memoryLibId) ?? throw new DataCenterRequestException($"No memory library {memoryLibId}.");
        }

        public Task<List<MemoryLib>> GetMemoryLibsAsync()
        {
            return Task.FromResult(Libs(Current()).Select(l =>
            {
                l.Lib.Directions = l.Items.GroupBy(i => new { i.SrcLanguageType, i.TgtLanguageType })
                    .Select(g => new MemoryLibDirection { SrcLanguageType = g.Key.SrcLanguageType, TgtLanguageType = g.Key.TgtLanguageType, Count = g.Count() }).ToList();
                return l.Lib;
            }).ToList());
        }

        public Task<PageResult<MemoryItem>> GetMemoryItemsAsync(ulong memoryLibId, string searchText, LanguageType? srcLanguageType, LanguageType? tgtLanguageType,
            DateTimeOffset? dateFrom, DateTimeOffset? dateTo, int pageIndex, int pageSize, bool? isCreateTimeAsc)
        {
            var items = Lib(Current(), memoryLibId).Items.Where(i =>
                (string.IsNullOrEmpty(searchText) || i.SrcContent.Contains(searchText) || i.TgtContent.Contains(searchText))
                && (srcLanguageType == null || i.SrcLanguageType == srcLanguageType) && (tgtLanguageType == null || i.TgtLanguageType == tgtLanguageType)
                && (dateFrom == null || i.CreateTime >= dateFrom) && (dateTo == null || i.CreateTime <= dateTo)).ToList();
            if (isCreateTimeAsc != null)
            {
                items = (isCreateTimeAsc.Value ? items.OrderBy(i => i.CreateTime) : items.OrderByDescending(i => i.CreateTime)).ToList();
            }
            return Task.FromResult(Page(items, pageIndex, pageSize));
        }

        static PageResult<T> Page<T>(List<T> items, int pageIndex, int pageSize)
        {
            return new PageResult<T> { TotalCount = items.Count, Result = pageSize <= 0 ? items : items.Skip(pageIndex * pageSize).Take(pageSize).ToList() };
        }

        public Task UpdateMemoryItemAsync(ulong memoryItemId, string srcContent, string tgtContent)
        {
            var item = Libs(Current()).SelectMany(l => l.Items).FirstOrDefault(i => i.Id == memoryItemId) ?? throw new DataCenterRequestException($"No memory item {memoryItemId}.");
            item.SrcContent = srcContent;
            item.TgtContent = tgtContent;
            return Task.CompletedTask;
        }

        void AddOrUpdate(MemoryLibData lib, LanguageType src, LanguageType tgt, string srcContent, string tgtContent)
        {
            lock (lib)
            {
                var item = lib.Items.FirstOrDefault(i => i.SrcLanguageType == src && i.TgtLanguageType == tgt && i.SrcContent == srcContent);
                if (item == null)
                {
                    lib.Items.Add(new MemoryItem { Id = Server.NewId(), SrcLanguageType = src, TgtLanguageType = tgt, SrcContent = srcContent, TgtContent = tgtContent, CreateTime = DateTimeOffset.Now });
                }
                else
                {
                    item.TgtContent = tgtContent;
                }
            }
        }

        public Task AddOrUpdateMemoryItemAsync(ulong memoryLibId, LanguageType srcLanguageType, LanguageType tgtLanguageType, string srcContent, string tgtContent)
        {
            AddOrUpdate(Lib(Current(), memoryLibId), srcLanguageType, tgtLanguageType, srcContent, tgtContent);
            return Task.CompletedTask;
        }

        public Task DeleteMemoryLibAsync(ulong memoryLibId)
        {
            var s = Current();
            var libs = Libs(s);
            lock (libs)
            {
                libs.Remove(Lib(s, memoryLibId));
            }
            return Task.CompletedTask;
        }

        public Task DeleteMemoryItemsAsync(List<ulong> memoryItemIds)
        {
            foreach (var lib in Libs(Current()))
            {
                lock (lib)
                {
                    lib.Items.RemoveAll(i => memoryItemIds.Contains(i.Id));
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Imports a text file of sentence pairs, one pair a line, source and target separated by a tab.
        /// </summary>
        public async Task ImportMemoryLibAsync(ImportMemoryLibParam param, Stream stream, Func<StepInfo, Task> cb, CancellationToken token)
        {
            var lib = Lib(Current(), param.MemoryLibId);
            var pairs = ReadPairs(stream);
            if (pairs.Count == 0)
            {
                throw new DocumentHandlingException($"{param.InputFileName} holds no sentence pairs.");
            }
            for (var i = 0; i < pairs.Count; i++)
            {
                token.ThrowIfCancellationRequested();
                AddOrUpdate(lib, Translator.Detect(pairs[i].Key), Translator.Detect(pairs[i].Value), pairs[i].Key, pairs[i].Value);
            }
            if (cb != null)
            {
                await cb(new StepInfo { Name = "Import", Percent = 100 });
            }
        }

        static List<string> ReadLines(Stream stream)
        {
            using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8))
            {
                return reader.ReadToEnd().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToList();
            }
        }

        static List<KeyValuePair<string, string>> ReadPairs(Stream stream)
        {
            return ReadLines(stream).Select(l => l.Split('\t')).Where(p => p.Length >= 2)
                .Select(p => new KeyValuePair<string, string>(p[0].Trim(), p[1].Trim())).ToList();
        }

        #endregion

        #region corpus, texts, share

        public Task<CorpusResult> CorpusAnalyzeAsync(Stream stream)
        {
            Current();
            var lines = ReadLines(stream);
            return Task.FromResult(new CorpusResult { Source = lines, SourceLang = Translator.Detect(string.Join(" ", lines)) });
        }

        public Task<CorpusPairResult> CorpusPairAnalyzeAsync(Stream stream)
        {
            Current();
            var pairs = ReadPairs(stream);
            if (pairs.Count == 0)
            {
                throw new CorpusAnalyzeException("No sentence pairs.");
            }
            return Task.FromResult(new CorpusPairResult
            {
                Source = pairs.Select(p => p.Key).ToList(),
                Target = pairs.Select(p => p.Value).ToList(),
                SourceLang = Translator.Detect(string.Join(" ", pairs.Select(p => p.Key))),
                TargetLang = Translator.Detect(string.Join(" ", pairs.Select(p => p.Value)))
            });
        }

        public Task AddCorpusPairsAsync(ImportCorpusPairs param)
        {
            var lib = Lib(Current(), param.MemoryLibId);
            foreach (var p in param.Items ?? new List<CorpusPairContent>())
            {
                AddOrUpdate(lib, param.SrcLanguage, param.TgtLanguage, p.SrcContent, p.TgtContent);
            }
            return Task.CompletedTask;
        }

        public Task<string> TranslateTextsAsync(TranslateTextsParam data)
        {
            var s = Current();
            var translator = NewTranslator(s, data.SrcLanguageType, data.TgtLanguageType);
            var r = translator.Translate(data.SrcContent);
            Charge(s, translator.Words);
            return Task.FromResult(r);
        }

        public Task<string> TranslateTextsNoLoginAsync(TranslateTextsParam data)
        {
            var pairs = _server.MemoryLibs.Values.SelectMany(l => l).SelectMany(l => l.Items)
                .Where(i => i.SrcLanguageType == data.SrcLanguageType && i.TgtLanguageType == data.TgtLanguageType)
                .Select(i => new KeyValuePair<string, string>(i.SrcContent, i.TgtContent));
            return Task.FromResult(new Translator(pairs).Translate(data.SrcContent));
        }

        public Task<LanguageType> GetTranslateTextsLangAsync(string text)
        {
            Current();
            return Task.FromResult(Translator.Detect(text));
        }

        /// <summary>
        /// A share is kept as a file under the data folder: shared/{email}/{fileName}.
        /// </summary>
        string ShareTo(string email, string fileName)
        {
            var dir = Path.Combine(_server.DataDir, "shared", string.Concat((email ?? "").Split(Path.GetInvalidFileNameChars())));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Path.GetFileName(fileName));
        }

        public Task ShareTranslateFileAsync(ulong fileLibId, string email)
        {
            var lib = FileLib(Current(), fileLibId);
            System.IO.File.Copy(lib.SrcPath, ShareTo(email, lib.Info.Name), true);
            return Task.CompletedTask;
        }

        public Task ShareTranslateTextsAsync(Stream stream, string email, string fileName, LanguageType? srcLang, LanguageType? tgtLang)
        {
            var s = Current();
            var lines = ReadLines(stream);
            var src = srcLang ?? Translator.Detect(string.Join(" ", lines));
            var translator = NewTranslator(s, src, tgtLang ?? (src == LanguageType.zs ? LanguageType.en : LanguageType.zs));
            System.IO.File.WriteAllLines(ShareTo(email, fileName), lines.SelectMany(l => new[] { l, translator.Translate(l) }));
            return Task.CompletedTask;
        }

        #endregion

        #region file libraries

        FileLib FileLib(Session s, ulong fileLibId)
        {
            return _server.GetFileLibs(s.Account.UserName).FirstOrDefault(f => f.Info.Id == fileLibId) ?? throw new DataCenterRequestException($"No file library {fileLibId}.");
        }

        public Task<PageResult<Core.ClientService.Model.File>> GetFileLibsAsync(string searchText, FileType? fileType, int pageIndex, int pageSize, bool? isFileNameAsc,
            bool? isSrcLanguageAsc, bool? isCreateTimeAsc, bool? isMemoryCountAsc)
        {
            IEnumerable<Core.ClientService.Model.File> files = _server.GetFileLibs(Current().Account.UserName).Select(f => f.Info)
                .Where(f => (string.IsNullOrEmpty(searchText) || f.Name.Contains(searchText)) && (fileType == null || f.FileType == fileType));
            files = Sort(files, f => f.Name, isFileNameAsc);
            files = Sort(files, f => f.SrcLanguageType, isSrcLanguageAsc);
            files = Sort(files, f => f.CreateTime, isCreateTimeAsc);
            files = Sort(files, f => f.MemoryCount, isMemoryCountAsc);
            return Task.FromResult(Page(files.ToList(), pageIndex, pageSize));
        }

        static IEnumerable<T> Sort<T, TKey>(IEnumerable<T> items, Func<T, TKey> key, bool? asc)
        {
            return asc == null ? items : asc.Value ? items.OrderBy(key) : items.OrderByDescending(key);
        }

        public Task<List<FileItem>> GetFileItemsAsync(ulong fileLibId)
        {
            return Task.FromResult(FileLib(Current(), fileLibId).Items);
        }

        public Task AddOrUpdateMemoryItemsAsync(int domainId, ulong fileLibId, List<MemoryItemForAdd> items)
        {
            var s = Current();
            var file = FileLib(s, fileLibId);
            var domain = Flatten(_server.Settings.Domains).FirstOrDefault(d => d.Id == domainId);
            var libs = Libs(s);
            MemoryLibData lib;
            lock (libs)
            {
                lib = libs.FirstOrDefault(l => l.Lib.Name == (domain?.Content ?? file.Info.Name));
                if (lib == null)
                {
                    libs.Add(lib = new MemoryLibData { Lib = new MemoryLib { Id = Server.NewId(), Name = domain?.Content ?? file.Info.Name } });
                }
            }
            foreach (var i in items)
            {
                AddOrUpdate(lib, file.Info.SrcLanguageType, file.Info.TgtLanguageType, i.SrcContent, i.TgtContent);
            }
            file.Info.MemoryCount += items.Count;
            return Task.CompletedTask;
        }

        public Task DeleteFileLibsAsync(List<ulong> fileLibIds)
        {
            foreach (var f in _server.GetFileLibs(Current().Account.UserName).Where(f => fileLibIds.Contains(f.Info.Id)))
            {
                System.IO.File.Delete(f.SrcPath);
            }
            return Task.CompletedTask;
        }

        public Task UpdateFileItemsAsync(List<UpdateFileItem> items)
        {
            foreach (var item in _server.GetFileLibs(Current().Account.UserName).SelectMany(f => f.Items))
            {
                var u = items.FirstOrDefault(i => i.Id == item.Id);
                if (u != null)
                {
                    item.TgtContent = u.TgtContent;
                }
            }
            return Task.CompletedTask;
        }

        #endregion
    }
}

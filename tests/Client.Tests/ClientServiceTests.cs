/*
 * Tests LocalClientService against a store in a temporary folder and checks results through the
 * same service calls that view models use. xUnit builds a new test class object for every test, so
 * each test gets a new TestFolder and store, and Dispose removes them afterwards. Test
 * parallelization is turned off for the assembly because STSHelper, CacheService and ClientManager
 * are static and shared. The second class also starts a server and logs in, so it can test flags
 * and domains that come from the server. Several tests switch CacheService.Current.User to show
 * that stored data is kept per user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Xunit;
using TranslateMode = Client.Service.StaticService.TranslateMode;

// STSHelper, CacheService and ClientManager are static: the classes that use them must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>
    /// LocalClientService as the view models call it, over a store in a temporary folder.
    /// </summary>
    public class ClientServiceTests : IDisposable
    {
        /// <summary>
        /// Both fields are initialised again for every test. The store is opened for "Alice", the
        /// user name the event records below are counted against.
        /// </summary>
        readonly TestFolder _folder = new TestFolder().UseStore("Alice");
        readonly LocalClientService _service = new LocalClientService();

        public void Dispose()
        {
            _folder.Dispose();
        }

        static UserConfiguration NewConfig(string userName, bool recentLogin)
        {
            // Only the user name and the recent-login flag change between users. Languages and
            // domain are the same for all of them.
            return new UserConfiguration { UserName = userName, RecentLogin = recentLogin, SoureLangCode = "en", TargetLangCode = "zs", DomainType = "Normal" };
        }

        [Fact]
        public void UserConfigurations_OfTwoUsers_AreSavedAndReadBack()
        {
            _service.SaveExtend(NewConfig("alice", true));
            _service.SaveExtend(NewConfig("bob", false));

            // The predicate selects on the recent-login flag, so "alice" is found without using
            // her name.
            var recent = _service.GetUserConfiguration((y, k) => k.RecentLogin);
            Assert.Equal("alice", recent.UserName);
            // Ordered before comparing because the order in which the store returns records is not
            // what is being tested.
            Assert.Equal(new[] { "alice", "bob" }, _service.GetAllUserConfigurations().Select(T => T.UserName).OrderBy(T => T));
            Assert.Single(_service.GetAllUserConfigurations((y, k) => y == "bob"));
            Assert.Null(_service.GetUserConfiguration((y, k) => y == "carol"));
            Assert.Equal("3.0.0.0", _service.GetExtendInfo(recent.ExtendInfo, "Version").ToString());

            // This changes alice's stored record and the cached mode. Bob's record keeps Normal,
            // as the check below shows.
            _service.SaveTranslateMode(recent, TranslateMode.Exact);

            var saved = _service.GetUserConfiguration((y, k) => y == "alice");
            Assert.Equal(TranslateMode.Exact, (TranslateMode)Enum.Parse(typeof(TranslateMode), _service.GetExtendInfo(saved.ExtendInfo, "TranslateMode").ToString()));
            Assert.Equal(TranslateMode.Exact, CacheService.Current.TranslateMode);
            var bob = _service.GetUserConfiguration((y, k) => y == "bob");
            Assert.Equal(TranslateMode.Normal, (TranslateMode)Enum.Parse(typeof(TranslateMode), _service.GetExtendInfo(bob.ExtendInfo, "TranslateMode").ToString()));
            // The login config read back from the current database is a JSON list that holds both
            // saved users.
            var configJson = JsonHelper.DeserializeJsonToList<UserConfiguration>(_service.GetConfigJson().loginConfig);
            Assert.Equal(2, configJson.Count);

            CacheService.Current.ProjectName = "TELBEZO";
            File.WriteAllText(Path.Combine(_folder.Dir, "TELBEZO9.0.0.0_Normal.dbl"), "");
            File.WriteAllText(Path.Combine(_folder.Dir, "TELBEZO10.0.0.0_Normal.dbl"), "");
            Assert.Equal(Path.Combine(_folder.Dir, "TELBEZO10.0.0.0_Normal.dbl"), _service.GetConfigJson().newDataBase);
        }

        [Fact]
        public async Task UserLanguages_SavedForOneUser_AndDefaultsForAnother()
        {
            var flags = new[] { "en", "fr", "de" }.Select(T => new FlagInfo { LangCode = T, IsSourceLang = T == "en", IsTargetLang = T == "de" }).ToList();

            // Saving also replaces CacheService.Current.Flags, which is checked right after the
            // read-back.
            Assert.True(await _service.SaveUserFlags(flags));

            var saved = await _service.GetUserLanguages();
            Assert.Equal(new[] { "en", "fr", "de" }, saved.Select(T => T.LangCode));
            Assert.Equal(new[] { "en", "fr", "de" }, CacheService.Current.Flags.Select(T => T.LangCode));
            Assert.True(CacheService.Current.Flags.Single(T => T.LangCode == "de").IsTargetLang);

            // Bob has no stored flags, so he gets the default list. The next asserts fix its size
            // at 12, zs as source, en as target and a set of codes that must not appear.
            CacheService.Current.User = new UserInfoVModel { UserName = "Bob" };
            var defaults = await _service.GetUserLanguages();
            Assert.Equal(12, defaults.Count);
            Assert.Equal("zs", defaults.Single(T => T.IsSourceLang).LangCode);
            Assert.Equal("en", defaults.Single(T => T.IsTargetLang).LangCode);
            Assert.DoesNotContain(defaults, T => new[] { "undefined", "ug", "bo", "ii", "mn", "el", "be", "ur" }.Contains(T.LangCode));
            // A second call for Bob returns the same order, so the defaults are the same on every
            // call.
            Assert.Equal(defaults.Select(T => T.LangCode), (await _service.GetUserLanguages()).Select(T => T.LangCode));
        }

        [Fact]
        public void LocalEvents_AreRecordedThenMarkedSuccessedFailedOrCanceled()
        {
            // The first event in an empty table gets Index 1 and starts with the Translating tag.
            var started = _service.RecordLocalEvent(LocalClientService.Translate, @"C:\a.docx");
            Assert.Equal(1, started.Index);
            Assert.Equal(LocalClientService.Translating, _service.FindData<long, LocalEventModel>(LocalClientService.Table_OpenTranslatedFiles, (y, k) => y == 1).Tag);

            // The event is matched by its source path and kind. The target path is stored in the
            // Info JSON next to the source.
            _service.SuccessedLocalEvent(@"C:\a_zs.docx", @"C:\a.docx", LocalClientService.Translate);
            var done = _service.FindData<long, LocalEventModel>(LocalClientService.Table_OpenTranslatedFiles, (y, k) => y == 1);
            Assert.Equal(LocalClientService.Successed, done.Tag);
            Assert.Equal(@"C:\a_zs.docx", JsonHelper.DeserializeAnonymousType(done.Info, new { Source = "", Target = "" }).Target);

            _service.RecordLocalEvent(LocalClientService.Translate, @"C:\b.docx");
            // Index 1 is already Successed, so the Translate event still running, index 2, is the
            // one marked Failed. The exception message is stored as ErrorInfo.
            _service.CancelOrFailedLocalEvent(LocalClientService.Failed, LocalClientService.Translate, new Exception("engine down"));
            var failed = _service.FindData<long, LocalEventModel>(LocalClientService.Table_OpenTranslatedFiles, (y, k) => y == 2);
            Assert.Equal(LocalClientService.Failed, failed.Tag);
            Assert.Equal("engine down", failed.ErrorInfo);

            _service.RecordLocalEvent(LocalClientService.Export, @"C:\c.docx");
            _service.CancelOrFailedLocalEvent(LocalClientService.Canceled, LocalClientService.Export);
            Assert.Equal(LocalClientService.Canceled, _service.FindData<long, LocalEventModel>(LocalClientService.Table_OpenTranslatedFiles, (y, k) => y == 3).Tag);
            // All three events are counted under user name Alice, whatever their final tag.
            Assert.Equal(3, _service.DataCount<long, LocalEventModel>(LocalClientService.Table_OpenTranslatedFiles, (y, k) => k.UserName == "Alice"));
        }

        [Fact]
        public void Additional_AndDicStrs_AreKeptPerUser()
        {
            _service.SetAdditional("IsAutoLogin", "True");
            _service.SetAdditional("IsShowExportPath", "False");
            // Setting a key again overwrites its value, so IsAutoLogin ends up "False".
            _service.SetAdditional("IsAutoLogin", "False");
            LocalClientService.SetDicStrsTableData("TranslatePath", @"C:\Files");

            // "alice" finds the values stored for "Alice", so the lookup ignores the case of the
            // user name.
            Assert.Equal("False", _service.GetAdditional("alice", "IsAutoLogin"));
            Assert.Equal("False", _service.GetAdditional("Alice", "IsShowExportPath"));
            // With no key given, the result is every pair as "key:value", joined by commas in the
            // order the keys were first set.
            Assert.Equal("IsAutoLogin:False,IsShowExportPath:False", _service.GetAdditional("Alice"));
            _service.SetAdditional("LastFolder", @"C:\Files");
            _service.SetAdditional("IsShowExportPath", "False");
            Assert.Equal(@"C:\Files", _service.GetAdditional("Alice", "LastFolder"));
            Assert.Null(_service.GetAdditional("Alice", "Missing"));
            Assert.False(_service.GetIsAutoLogin("Alice"));
            Assert.Equal(@"C:\Files", LocalClientService.GetDicStrsTableData("TranslatePath"));
            Assert.Null(LocalClientService.GetDicStrsTableData("ExportPath"));

            // After switching to Bob, the Additional values and the DicStrs table are empty for
            // him. Both are stored per user.
            CacheService.Current.User = new UserInfoVModel { UserName = "Bob" };
            Assert.Null(_service.GetAdditional("Bob", "IsAutoLogin"));
            Assert.False(_service.GetIsAutoLogin("Bob"));
            Assert.Null(LocalClientService.GetDicStrsTableData("TranslatePath"));
            Assert.Empty(LocalClientService.GetAllDicStrsTableData());
        }

        [Fact]
        public void UpdateMenuDoubleLang_ChecksTheItemThatNamesTheChoice()
        {
            // Seven double-language menu items with "afterpage" checked at the start. Each call
            // must leave only the item for the new choice checked.
            var items = new[] { "closedl", "beforesentence", "aftersentence", "beforeparagraph", "afterparagraph", "beforepage", "afterpage" }
                .ToDictionary(T => T, T => new MenuInfoVModel { Tag = T, IsChecked = T == "afterpage" });
            Func<string, MenuInfoVModel> find = T => items[T];

            _service.UpdateMenuDoubleLang(new UserConfigurationVModel { DoubleLang = DoubleLangEnum.BeforePage }, find);
            Assert.Equal(new[] { "beforepage" }, items.Values.Where(T => T.IsChecked).Select(T => T.Tag));

            // The finder is passed as the third argument with null as the second, and it still
            // moves the check to the matching item.
            _service.UpdateMenuDoubleLang(new UserConfigurationVModel { DoubleLang = DoubleLangEnum.AfterSentence }, null, find);
            Assert.Equal(new[] { "aftersentence" }, items.Values.Where(T => T.IsChecked).Select(T => T.Tag));

            _service.UpdateMenuDoubleLang(new UserConfigurationVModel { DoubleLang = DoubleLangEnum.AfterParagraph }, find);
            Assert.Equal(new[] { "afterparagraph" }, items.Values.Where(T => T.IsChecked).Select(T => T.Tag));

            // the beforeparagraph menu command stores DoubleLangEnum.Before
            _service.UpdateMenuDoubleLang(new UserConfigurationVModel { DoubleLang = DoubleLangEnum.Before }, find);
            Assert.Equal(new[] { "beforeparagraph" }, items.Values.Where(T => T.IsChecked).Select(T => T.Tag));
        }

        [Fact]
        public void MenusModels2Strings_WritesTopMenusWithTheirItems()
        {
            // An item with children becomes "tag,child,child". An item whose Items list is empty
            // becomes just its tag, like one with no list.
            var menus = new List<MenuInfo>
            {
                new MenuInfo { Tag = "texttranslate" },
                new MenuInfo { Tag = "translatemode", Items = new List<MenuInfo> { new MenuInfo { Tag = "exactmode" }, new MenuInfo { Tag = "normalmode" } } },
                new MenuInfo { Tag = "hide", Items = new List<MenuInfo>() },
            };

            Assert.Equal(new[] { "texttranslate", "translatemode,exactmode,normalmode", "hide" }, _service.MenusModels2Strings(menus));
        }

        [Fact]
        public void DataTable_WrappersAddFindUpdatePageAndDelete()
        {
            const string table = "Table_Tests";
            // Five records with Time 2024-01-01 to 2024-01-05. Even indexes belong to Bob and odd
            // ones to Alice.
            for (long i = 1; i <= 5; i++)
            {
                _service.AddData(table, i, new LocalEventModel { Index = i, Time = "2024-01-0" + i, UserName = i % 2 == 0 ? "Bob" : "Alice" });
            }
            // Adding with a key that is already there keeps the first record, so index 1 still has
            // Time "2024-01-01".
            _service.AddData(table, 1L, new LocalEventModel { Index = 1, Time = "ignored" });
            // SetData replaces record 2 and UpdateData replaces record 3, which leaves exactly
            // those two with user Carol.
            _service.SetData(table, 2L, new LocalEventModel { Index = 2, Time = "2024-01-02", UserName = "Carol" });
            Assert.True(_service.UpdateData(table, 3L, new LocalEventModel { Index = 3, Time = "2024-01-03", UserName = "Carol" }));

            Assert.Equal("2024-01-01", _service.FindData<long, LocalEventModel>(table, (y, k) => y == 1).Time);
            Assert.Equal(new long[] { 2, 3 }, _service.FindDatas<long, LocalEventModel>(table, (y, k) => k.UserName == "Carol").Select(T => T.Index).OrderBy(T => T));
            Assert.Equal(5, _service.DataCount<long, LocalEventModel>(table));
            Assert.Equal(new long[] { 5, 4, 3, 2, 1 }, _service.FindDatasDesc<long, LocalEventModel, string>(table, null, T => T.Time).Select(T => T.Index));
            // Pages count from zero. Page 1 of size 2 in Time order 1..5 skips two records and
            // returns 3 and 4.
            Assert.Equal(new long[] { 3, 4 }, _service.FindRecordsPageAsc<long, LocalEventModel, string>(table, 1, 2, null, T => T.Time).Select(T => T.Index));
            // In descending order 5,4,3,2,1, page 1 of size 2 returns 3 and 2.
            Assert.Equal(new long[] { 3, 2 }, _service.FindRecordsPageDesc<long, LocalEventModel, string>(table, 1, 2, null, T => T.Time).Select(T => T.Index));
            // Page 2 of size 2 skips four records in ascending order, so only 5 is left.
            Assert.Equal(new long[] { 5 }, _service.FindRecordsPage<long, LocalEventModel, string>(table, 2, 2, null, T => T.Time).Select(T => T.Index));

            Assert.True(_service.DeleteData<long, LocalEventModel>(table, 1));
            // After deleting 1, then 2 and 3, only 4 and 5 are left.
            Assert.True(_service.DeleteDatas<long, LocalEventModel>(table, new long[] { 2, 3 }));
            Assert.Equal(new long[] { 4, 5 }, _service.FindDatas<long, LocalEventModel>(table).Select(T => T.Index).OrderBy(T => T));
        }

        [Fact]
        public async Task CustomColorNamesByNewDB_AreReadFromTheGivenDatabase()
        {
            var oldDataBase = Path.Combine(_folder.Dir, "old.dbl");
            var brushes = new List<BrushModel> { new BrushModel { Name = "ESMainColor", Value = "#FF336699" } };
            // Writes the custom colour straight into the other database under the key
            // "alice_{ThemeName}" that GetCustomColorNamesByNewDB reads.
            STSHelper.SetRowByNewDB(oldDataBase, "CustomThemeColor", "alice_" + CacheService.Current.ThemeName, new Dictionary<string, List<BrushModel>> { ["Mine"] = brushes });

            var colors = await _service.GetCustomColorNamesByNewDB(oldDataBase, "alice", new List<PaletteModelVModel>());

            Assert.Equal(new[] { "Mine #FF336699" }, colors.Select(T => T.Name + " " + T.CoreColor));
            // The test's own store has no custom colours, so the empty source list is returned
            // unchanged.
            Assert.Empty(await _service.GetCustomColorNames("alice", new List<PaletteModelVModel>()));
        }

        [Fact]
        public void TelbezoColorFile_IsBuiltAndLoadedBack()
        {
            var file = Path.Combine(_folder.Dir, "mine.telbezo");
            var brushes = new List<BrushModel> { new BrushModel { Name = "ESMainColor", Value = "#FF336699" }, new BrushModel { Name = "ESBackColor", Value = "#FFFFFFFF" } };

            // The file is built from the brushes and read back in the same order.
            Assert.True(_service.BuildTelbezoColorFile(file, brushes));
            var loaded = _service.LoadTelbezoColorFile(file);

            Assert.Equal(brushes.Select(T => T.Name + T.Value), loaded.Select(T => T.Name + T.Value));
            // Building into a folder that does not exist returns false and does not throw.
            Assert.False(_service.BuildTelbezoColorFile(Path.Combine(_folder.Dir, "missing", "x.telbezo"), brushes));
            File.WriteAllText(file, "not json");
            // A file whose contents cannot be parsed loads as null.
            Assert.Null(_service.LoadTelbezoColorFile(file));
        }
    }

    /// <summary>
    /// LocalClientService's language jobs that ask the stand-in translation server.
    /// </summary>
    public class ClientServiceServerTests : IDisposable
    {
        /// <summary>
        /// Also starts a server through TestFolder, so flag and domain lookups have something to
        /// ask.
        /// </summary>
        readonly TestFolder _folder = new TestFolder().UseStore("Alice").StartServer();
        readonly LocalClientService _service = new LocalClientService();

        public void Dispose()
        {
            _folder.Dispose();
        }

        /// <summary>
        /// Logs in, then saves alice's configuration with en as source and ja as target, which the
        /// flag tests below expect to see.
        /// </summary>
        async Task LoginAsync()
        {
            await TestFolder.LoginAsync();
            _service.SaveExtend(new UserConfiguration { UserName = "alice", SoureLangCode = "en", TargetLangCode = "ja", DomainType = "Normal" });
        }

        [Fact]
        public async Task GetUserFlags_MergesServerLanguagesWithStoredFlags()
        {
            await LoginAsync();

            // The first call returns the server's languages in the server's order: zs is checked
            // as source and en as target.
            var first = await _service.GetUserFlags();
            Assert.Equal(new[] { "zs", "en", "ja" }, first.Select(T => T.LangCode));
            Assert.True(first[0].IsSourceLang);
            Assert.True(first[1].IsTargetLang);

            await _service.SaveUserFlags(first);
            // After the save, source and target come out as en and ja, the pair from alice's
            // configuration, and the cached flags match.
            var merged = await _service.GetUserFlags();

            Assert.Equal("en", merged.Single(T => T.IsSourceLang).LangCode);
            Assert.Equal("ja", merged.Single(T => T.IsTargetLang).LangCode);
            Assert.Equal(merged.Select(T => T.LangCode), CacheService.Current.Flags.Select(T => T.LangCode));
        }

        [Fact]
        public async Task GetUserFlags_ResetsStoredFlagsTheServerNoLongerHas()
        {
            await LoginAsync();
            await _service.GetUserFlags();
            // The saved list has fr, which the server does not offer. The next call drops it and
            // goes back to the server's three languages with en and ja selected.
            await _service.SaveUserFlags(new[] { "zs", "en", "ja", "fr" }.Select(T => new FlagInfo { LangCode = T }).ToList());

            var flags = await _service.GetUserFlags();

            Assert.Equal(new[] { "zs", "en", "ja" }, flags.Select(T => T.LangCode));
            Assert.Equal("en", flags.Single(T => T.IsSourceLang).LangCode);
            Assert.Equal("ja", flags.Single(T => T.IsTargetLang).LangCode);
        }

        [Fact]
        public async Task GetDomains_TurnsTheServerDomainTreeIntoMenus()
        {
            await LoginAsync();
            // GetAllDomains is called before GetDomains, which builds the menus from the domain
            // tree it loads.
            await _service.GetAllDomains();

            var menus = await _service.GetDomains();

            Assert.Equal(new[] { "General", "Law" }, menus.Select(T => T.Header));
            Assert.Equal(new[] { 1, 2 }, menus.Select(T => T.ID));
            Assert.Equal("Contracts", menus[1].Items.Single().Name);
            // Mapping the "Law" menu back to an entity gives its child domain ID 21, so the menus
            // keep the server's IDs.
            Assert.Equal(21, MenuInfoMapper.MapVmodelToEntity(menus[1]).Items.Single().ID);
        }
    }
}

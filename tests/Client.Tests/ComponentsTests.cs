/*
 * Drives the Components view models and the virtualizing collection against the test server after
 * a login. Tests trigger a command or notification, then poll with Until for the property the
 * async work fills in, and check the result on the view model, on CacheService.Current and on the
 * server through ClientManager.Proxy. Messages shown to the user are caught by subscribing to
 * MessageEvent on a new EventAggregator made for each test. ReadAllAsync and CountingProvider show
 * how AsyncVirtualizingCollection loads its count first and then each page only when an index on
 * it is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client.Basic;
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.MapModels;
using Client.Modules.Components.ItemsProvider;
using Client.Modules.Components.ViewModels;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.Model;
using Prism.Events;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The Components view models (memories and files, new sentence pair, languages, about) and the paged file items, against the stand-in translation server.
    /// </summary>
    public class ComponentsTests : IDisposable
    {
        /// <summary>
        /// Upper bound for every wait in these tests.
        /// </summary>
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(20);
        readonly TestFolder _folder = new TestFolder().UseStore().StartServer();

        public ComponentsTests()
        {
            // Each test gets a new aggregator, so subscriptions made by one test never receive
            // events raised in another.
            EventAggregatorHelper.EventAggregator = new EventAggregator();
        }

        public void Dispose()
        {
            _folder.Dispose();
        }

        /// <summary>
        /// Polls the condition every 20 ms and fails the test once Timeout has passed.
        /// </summary>
        static async Task Until(Func<bool> condition)
        {
            var end = DateTime.Now + Timeout;
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// Logs in and returns the ID of the server library named General.
        /// </summary>
        async Task<ulong> LoginAndGetMemoryLibIdAsync()
        {
            await TestFolder.LoginAsync();
            return (await ClientManager.Proxy.GetMemoryLibsAsync()).Single(l => l.Name == "General").Id;
        }

        /// <summary>Reads every item the way a list control does: count first, then the pages it reaches, waiting for each load.</summary>
        static async Task<List<T>> ReadAllAsync<T>(AsyncVirtualizingCollection<T> items) where T : class
        {
            // A semaphore rather than a flag counts CollectionChanged events, so an event raised
            // before the wait starts is not lost.
            var reset = new SemaphoreSlim(0);
            items.CollectionChanged += (s, e) => reset.Release();
            // The first Count read gives 0 and starts loading the real count, whose arrival raises
            // CollectionChanged.
            int first = items.Count;
            Assert.Equal(0, first);
            Assert.True(await reset.WaitAsync(Timeout));
            var list = new List<T>();
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // A null item means its page is not loaded yet; reading it started the load, so
                // wait for the change and read again.
                if (item == null)
                {
                    Assert.True(await reset.WaitAsync(Timeout));
                    item = items[i];
                }
                list.Add(item);
            }
            return list;
        }

        class CountingProvider : IItemsProvider<MFModel>
        {
            readonly FileItemsProvider _provider;
            /// <summary>
            /// Start index of each page fetch, appended under a lock since page loads may run off
            /// the test thread.
            /// </summary>
            public readonly List<int> Fetched = new List<int>();

            public CountingProvider(IEnumerable<MFModel> items)
            {
                _provider = new FileItemsProvider(items);
            }

            public int FetchCount()
            {
                return _provider.FetchCount();
            }

            public IList<MFModel> FetchRange(int startIndex, int count)
            {
                lock (Fetched)
                {
                    Fetched.Add(startIndex);
                }
                return _provider.FetchRange(startIndex, count);
            }
        }

        /// <summary>Translates a three-sentence file so the server keeps it as a history file, and shows that file in the window's view model.</summary>
        async Task<MemoriesAndFilesViewModel> ShowHistoryFileAsync()
        {
            await LoginAndGetMemoryLibIdAsync();
            // Three lines give three sentences, translated en to zs into a new target folder so
            // that the server keeps the file in its history.
            var src = _folder.NewFile("notes.txt", "Hello world.\nGood morning.\nThank you.");
            await ClientManager.MergeTranslateFileAsync(new TranslateParam { SrcFullPath = src, SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.zs, TgtDir = _folder.NewDir("tgt") });
            var file = (await ClientManager.Proxy.GetFileLibsAsync(null, null, 0, 0, null, null, null, null)).Result.Single(f => f.Name == "notes.txt");
            var vm = new MemoriesAndFilesViewModel { MemoryMenuLists = new ObservableCollection<ExtendMenuInfoVModel>() };
            // Showing the file loads its items in the background; FileItems stays null until then.
            vm.HandleFileToDisplayCommand.Execute(new FileInfoVModel { ID = file.Id, Name = file.Name });
            await Until(() => vm.FileItems != null);
            return vm;
        }

        [Fact]
        public async Task File_items_of_a_history_file_are_paged_in_and_the_local_search_filters_them()
        {
            var vm = await ShowHistoryFileAsync();

            var items = await ReadAllAsync(vm.FileItems);
            Assert.Equal(new[] { "Hello world.", "Good morning.", "Thank you." }, items.Select(T => T.Source));
            Assert.Equal(new[] { "你好，世界。", "早上好。", "谢谢。" }, items.Select(T => T.Target));
            // Indexes count from 1 in file order.
            Assert.Equal(new[] { 1, 2, 3 }, items.Select(T => T.Index));
            Assert.Equal("notes.txt", CacheService.Current.FileLib.Name);

            // Kept to detect that the search replaced FileItems with a new collection.
            var all = vm.FileItems;
            vm.FileItemsSearchText = "谢";
            vm.SearchLocalFileItemsCommand.Execute(null);
            await Until(() => vm.FileItems != all);
            Assert.NotSame(all, vm.FileItems);
            var found = await ReadAllAsync(vm.FileItems);
            Assert.Equal("Thank you.", found.Single().Source);
            // The match is numbered 1 within the filtered list, not by its place in the file.
            Assert.Equal(1, found.Single().Index);
        }

        [Fact]
        public async Task Pages_are_fetched_only_when_an_index_on_them_is_read()
        {
            var source = Enumerable.Range(1, 5).Select(i => new MFModel { Index = i, Source = "s" + i }).ToList();
            var provider = new CountingProvider(source);
            // Page size 2 over five items, so pages start at 0, 2 and 4.
            var items = new AsyncVirtualizingCollection<MFModel>(provider, 2);
            var reset = new SemaphoreSlim(0);
            items.CollectionChanged += (s, e) => reset.Release();

            int first = items.Count;
            Assert.Equal(0, first);
            Assert.True(await reset.WaitAsync(Timeout));
            Assert.Equal(5, items.Count);
            Assert.Empty(provider.Fetched);

            // Index 3 lies on the page starting at 2, so it reads null and starts that fetch;
            // index 2 is on the same page and starts no second one, so Fetched holds a single
            // start index.
            Assert.Null(items[3]);
            _ = items[2];
            Assert.True(await reset.WaitAsync(Timeout));
            Assert.Same(source[3], items[3]);
            Assert.Same(source[2], items[2]);
            Assert.Equal(new[] { 2 }, provider.Fetched);
            // IndexOf only searches loaded pages: item 0 is on the page starting at 0, which was
            // never fetched, hence -1.
            Assert.Equal(3, items.IndexOf(source[3]));
            Assert.Equal(-1, items.IndexOf(source[0]));

            // Index 4 opens the last page, which holds one item; once it loads, IsLoading is
            // false.
            Assert.Null(items[4]);
            Assert.True(await reset.WaitAsync(Timeout));
            Assert.Same(source[4], items[4]);
            Assert.False(items.IsLoading);
            Assert.Equal(new[] { 2, 4 }, provider.Fetched);
        }

        [Fact]
        public async Task Memory_items_of_the_chosen_library_come_a_page_at_a_time()
        {
            var libId = await LoginAndGetMemoryLibIdAsync();
            // Page 1 of size 2 over the library's three pairs gives two rows now and TotalPages 2.
            var vm = new MemoriesAndFilesViewModel { MemoryItemsPage = new PageInfoVModel { Index = 1, Size = 2 } };
            var lib = new ExtendMenuInfoVModel { Tag = libId, Name = "General" };

            vm.HandleMemoryToDisplayCommand.Execute(lib);
            await Until(() => vm.MainListsMemory != null);

            Assert.Equal(new[] { "Hello world.", "Good morning." }, vm.MainListsMemory.Select(T => T.Source));
            Assert.Equal(new[] { 1, 2 }, vm.MainListsMemory.Select(T => T.Index));
            // IsOdd alternates by row, false for the first.
            Assert.Equal(new[] { false, true }, vm.MainListsMemory.Select(T => T.IsOdd));
            Assert.Equal(3, vm.MemoryItemsPage.TotalCount);
            Assert.Equal(2, vm.MemoryItemsPage.TotalPages);
            Assert.Equal(1, vm.MemoryItemsPage.Index);
            Assert.Same(lib, CacheService.Current.MemoryLib);

            var first = vm.MainListsMemory;
            // Next moves to page 2, which holds only the third pair.
            vm.QueryMemoryItemsCommand.Execute("Next");
            await Until(() => vm.MainListsMemory != first);
            Assert.Equal("Thank you.", vm.MainListsMemory.Single().Source);
            Assert.Equal(2, vm.MemoryItemsPage.Index);
        }

        [Fact]
        public async Task A_new_sentence_pair_goes_to_the_current_memory_library_and_a_blank_one_is_refused()
        {
            var libId = await LoginAndGetMemoryLibIdAsync();
            CacheService.Current.MemoryLib = new ExtendMenuInfoVModel { Tag = libId };
            var finished = 0;
            // TargetText is whitespace only, which the first OK must refuse.
            var vm = new AddSentencePairViewModel
            {
                Notification = new CallBackNotification(),
                FinishInteraction = () => finished++,
                SourceLangCBModel = new MenuInfoVModel { Tag = "en" },
                TargetLangCBModel = new MenuInfoVModel { Tag = "zs" },
                SourceText = "Good night.",
                TargetText = " "
            };

            string message = null;
            // Captures the text of any message shown to the user.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("ShowMessageInfo", Arg => message = Arg.MessageData, true);
            vm.OKCommand.Execute(null);
            Assert.Equal(LanguageManager.Lang.StringMsg_EnterNullText, message);
            Assert.Equal(0, finished);
            // On refusal the notification stays unconfirmed and FinishInteraction is not called.
            Assert.False(((CallBackNotification)vm.Notification).Confirmed);

            vm.TargetText = "晚安。";
            vm.OKCommand.Execute(null);
            // The save runs asynchronously; FinishInteraction marks its end.
            await Until(() => finished == 1);

            Assert.True(((CallBackNotification)vm.Notification).Confirmed);
            Assert.Equal("en", CacheService.Current.AddPairSourceCode);
            // Reads the pair back from the library set as current above.
            var items = await ClientManager.Proxy.GetMemoryItemsAsync(libId, "Good night.", LanguageType.en, LanguageType.zs, null, null, 0, 10, null);
            Assert.Equal("晚安。", items.Result.Single().TgtContent);
        }

        [Fact]
        public async Task Language_choice_loads_the_account_languages_with_source_and_target_and_saves_the_selection()
        {
            await LoginAndGetMemoryLibIdAsync();
            var finished = 0;
            var vm = new SetLangViewModel { Notification = new CallBackNotification(), FinishInteraction = () => finished++ };

            // The view model loads its flags when this notification is raised.
            MessageBase.Notify("SetLangLoaded");
            await Until(() => vm.FlagLists != null);

            Assert.Equal(new[] { "zs", "en", "ja" }, vm.FlagLists.Select(T => T.LangCode));
            Assert.All(vm.FlagLists, T => Assert.True(T.IsSelected));
            Assert.Equal("zs", vm.FlagLists.Single(T => T.IsSourceLang).LangCode);
            Assert.Equal("en", vm.FlagLists.Single(T => T.IsTargetLang).LangCode);

            // Unselecting ja leaves it out of both the callback items and the cached flags.
            vm.FlagLists.Single(T => T.LangCode == "ja").IsSelected = false;
            vm.OKCommand.Execute(null);
            await Until(() => finished == 1);

            Assert.True(((CallBackNotification)vm.Notification).Confirmed);
            Assert.Equal(new[] { "zs", "en" }, ((CallBackNotification)vm.Notification).CallBackItems.Cast<FlagInfoVModel>().Select(T => T.LangCode));
            Assert.Equal(new[] { "zs", "en" }, CacheService.Current.Flags.Select(T => T.LangCode));
        }

        [Fact]
        public async Task A_corrected_file_item_is_saved_and_added_to_the_domain_memory_and_an_unchanged_one_is_refused()
        {
            var vm = await ShowHistoryFileAsync();
            // The domain whose memory library receives corrected pairs.
            vm.DomainCBModel = new MenuInfoVModel { ID = 1, Name = "General" };
            var item = vm.MainListsFile[1];
            string message = null;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("ShowMessageInfo", Arg => message = Arg.MessageData, true);
            var memoryLibs = 0;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("UpdateMemoryLibs", Arg => memoryLibs++, true);

            // The new text equals the current target apart from a trailing space, so it is refused
            // as unchanged.
            vm.SaveFileItemCommand.Execute(new List<object> { "早上好。 ", item });
            Assert.Equal(LanguageManager.Lang.StringMsg_EnterSameText, message);

            vm.SaveFileItemCommand.Execute(new List<object> { "早安。", item });
            // A successful save publishes UpdateMemoryLibs once, which marks the end of the async
            // work.
            await Until(() => memoryLibs == 1);

            Assert.Equal("早安。", item.Target);
            // Info records that the pair went to the user's memory library.
            Assert.Equal("UserMemoryLib", item.Info);
            Assert.Equal("早安。", (await ClientManager.Proxy.GetFileItemsAsync(CacheService.Current.FileLib.ID))[1].TgtContent);
            var libId = (await ClientManager.Proxy.GetMemoryLibsAsync()).Single(l => l.Name == "General").Id;
            var pair = await ClientManager.Proxy.GetMemoryItemsAsync(libId, "Good morning.", null, null, null, null, 0, 10, null);
            Assert.Equal("早安。", pair.Result.Single().TgtContent);
        }

        [Fact]
        public async Task About_shows_the_account_and_its_remaining_words()
        {
            await LoginAndGetMemoryLibIdAsync();
            CacheService.Current.SepicalLang = "zh-CN";
            var vm = new AboutTELBEZOViewModel();

            // Loading is asynchronous; AboutVersion is set when it ends.
            vm.LoadedAction();
            await Until(() => vm.AboutVersion != null);

            Assert.Equal("alice", vm.UserName);
            // The remaining word count comes from the logged-in account on the test server.
            Assert.Equal("100000", vm.RemainWordsCount);
            Assert.Equal(LanguageManager.Lang.StringLabel_AboutWeb, vm.AboutWeb);
        }
    }
}

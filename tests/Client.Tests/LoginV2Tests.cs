/*
 * Drives the login module's translation view models against a translation server that TestFolder
 * starts for each test, then checks three things: what the view models published, what the server
 * received, and what was stored locally. Each test instance installs a fresh EventAggregator. Its
 * MessageEvent subscription copies every message name and payload into a queue, and Sent filters
 * that queue by name. Every test logs in first, because the view model calls go through
 * ClientManager's connection.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.Common.Prism;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.Model;
using Prism.Events;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The login module's translation circle and text translation against the stand-in translation server. The views and
    /// LoginViewModel need WPF (LoginViewModel's lambdas hold Window delegates) and do not run under Mono.
    /// </summary>
    public class LoginV2Tests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the store and server are ready before
        /// the aggregator is replaced. xUnit builds a new instance per test, so each test gets its
        /// own folder, server and ports.
        /// </summary>
        readonly TestFolder _folder = new TestFolder().UseStore().StartServer();
        /// <summary>
        /// A concurrent queue is used because, after an await, the publisher may be on a thread
        /// pool thread rather than the test's thread.
        /// </summary>
        readonly ConcurrentQueue<(string Name, object Data)> _messages = new ConcurrentQueue<(string, object)>();

        public LoginV2Tests()
        {
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            // PublisherThread makes the enqueue run inside Publish, so a call's messages are
            // queued by the time its await returns. Passing true keeps the lambda strongly
            // referenced so it cannot be collected mid-test, and the filter accepts every message.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe(arg => _messages.Enqueue((arg.MessageName, (object)arg.MessageData)), ThreadOption.PublisherThread, true, arg => true);
        }

        public void Dispose()
        {
            _folder.Dispose();
            // Clearing the static aggregator drops this test's queue, so nothing published after
            // teardown lands in it.
            EventAggregatorHelper.EventAggregator = null;
        }

        object[] Sent(string name)
        {
            // Results come out in publish order because the queue is first-in first-out. A name
            // that was never published gives an empty array.
            return _messages.Where(m => m.Name == name).Select(m => m.Data).ToArray();
        }

        static LocalEventModel[] LocalEvents()
        {
            // Reads back the outcome records that the translation writes to the store UseStore
            // placed in the test folder.
            return new LocalClientService().FindDatas<long, LocalEventModel>("Table_OpenTranslatedFiles").ToArray();
        }

        [Fact]
        public async Task HandleTransAction_TranslatesTheFile_AndRecordsTheSuccessfulLocalEvent()
        {
            await TestFolder.LoginAsync();
            var src = _folder.NewFile("hello.txt", "hello world");

            await new TranslateCircleViewModel().HandleTransAction(src, _folder.NewDir("tgt"), LanguageType.en, LanguageType.zs);

            // Single also asserts that exactly one target name was published for a single-file
            // translation.
            var target = (string)Sent("UpdateTranslateFileName").Single();
            Assert.True(File.Exists(target));
            Assert.Equal(_folder.NewDir("tgt"), Path.GetDirectoryName(target));
            // The status must be published twice, true when translation starts and false when it
            // ends, in that order.
            Assert.Equal(new object[] { true, false }, Sent("UpdateTranslateStatus"));
            Assert.Equal(TransFileType.Text, (TransFileType)Sent("UpdateTranslateFileType").Single());
            var localEvent = LocalEvents().Single();
            Assert.Equal("Successed", localEvent.Tag);
            Assert.Equal("Translate", localEvent.EventType);
            // The event's Info must name the written output file, which ties the record to this
            // translation.
            Assert.Contains(Path.GetFileName(target), localEvent.Info);
            Assert.False(CacheService.Current.IsTranslating);
        }

        [Fact]
        public async Task HandleTransAction_SendsTheMenusTranslateModeAndBilingualType()
        {
            await TestFolder.LoginAsync();
            // These are the client-side menu settings; the assertions below check how they map to
            // the job option. Exact maps to OptimizeQuality, and BeforePage maps to
            // CrossPageAndSourceFirst.
            CacheService.Current.TranslateMode = Client.Service.StaticService.TranslateMode.Exact;
            CacheService.Current.DoubleLangEnum = DoubleLangEnum.BeforePage;

            await new TranslateCircleViewModel().HandleTransAction(_folder.NewFile("hello.txt", "hello world"), _folder.NewDir("tgt"), LanguageType.en, LanguageType.zs);

            // Single also proves that exactly one job reached the server.
            var option = _folder.Server.Jobs.Values.Single().Option;
            Assert.Equal(Core.Model.TranslateMode.OptimizeQuality, option.TranslateMode);
            Assert.Equal(EBilingualType.CrossPageAndSourceFirst, option.BilingualType);
        }

        [Fact]
        public async Task HandleTransAction_OfAnImage_ShowsTheServersFaultAndReturnsToTheMenu()
        {
            await TestFolder.LoginAsync();
            var src = Path.Combine(_folder.NewDir("src"), "scan.png");
            // Only four bytes under an image extension; the server rejects it with a
            // NotSupportOcrException fault, which reaches the caller after the view model restores
            // its state.
            File.WriteAllBytes(src, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            var vm = new TranslateCircleViewModel();

            await Assert.ThrowsAsync<NetRpc.FaultException<NotSupportOcrException>>(() => vm.HandleTransAction(src, _folder.NewDir("tgt"), LanguageType.en, LanguageType.zs));

            Assert.IsType<Client.Controls.Base.UILogedMenuModel>(vm.UIModel);
            // Only the last status is checked, because the failure path must end with false.
            Assert.Equal(false, Sent("UpdateTranslateStatus").Last());
            Assert.Empty(Sent("UpdateTranslateFileName"));
            Assert.Equal("Failed", LocalEvents().Single().Tag);
            Assert.False(CacheService.Current.IsTranslating);
        }

        [Fact]
        public async Task HandleTransAction_InABatch_MarksTheFileAndMovesToTheNextOne()
        {
            await TestFolder.LoginAsync();
            var first = _folder.NewFile("one.txt", "hello");
            var second = _folder.NewFile("two.txt", "world");
            CacheService.Current.IsBatchTranslate = true;
            // Batch mode needs the file list and an empty failure list, so the view model can
            // record outcomes and advance. The trailing true passed below marks the call as part
            // of a batch.
            var vm = new TranslateCircleViewModel { BatchFiles = new[] { first, second }, FailedBatchFiles = new System.Collections.Generic.List<string>() };

            await vm.HandleTransAction(first, _folder.NewDir("tgt"), LanguageType.en, LanguageType.zs, true);

            Assert.Equal(1, vm.BatchIndex);
            // The payload is a tuple of the file's index and its outcome, here (0, "Successed").
            // The cast throws if the payload has another type.
            Assert.Equal((0, "Successed"), ((int, string))Sent("UpdateBatchFiles").Single());
            Assert.Single(Sent("HandleBatchTranslate"));
            // Unlike the single-file path, a batch step publishes no target file name.
            Assert.Empty(Sent("UpdateTranslateFileName"));
            Assert.Equal("Successed", LocalEvents().Single().Tag);
        }

        [Fact]
        public async Task TextTranslate_GetTranslateText_ReturnsTheServersTranslation()
        {
            await TestFolder.LoginAsync();
            var vm = new TextTranslateViewViewModel();

            var text = await vm.GetTranslateText("hello world", "en", "zs", EBilingualType.SourceText);

            // The expected text comes from calling the server directly with the same parameters,
            // so the test does not depend on the server's actual output. It also checks that the
            // string codes "en" and "zs" reach the server as LanguageType.en and LanguageType.zs.
            Assert.Equal(await ClientManager.Proxy.TranslateTextsAsync(new TranslateTextsParam { SrcContent = "hello world", SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.zs, EBilingualType = EBilingualType.SourceText }), text);
            Assert.False(string.IsNullOrEmpty(text));
            Assert.False(vm.IsTranslating);
        }
    }
}

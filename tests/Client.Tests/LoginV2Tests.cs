using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.Common.Prism;
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Client.MapModels;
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
        readonly string _dir = Path.Combine(Path.GetTempPath(), "LoginV2Tests_" + Guid.NewGuid().ToString("N"));
        readonly string _original = STSHelper.DataBase;
        readonly ConcurrentQueue<(string Name, object Data)> _messages = new ConcurrentQueue<(string, object)>();
        TranslationServer.Server _server;

        public LoginV2Tests()
        {
            Directory.CreateDirectory(_dir);
            STSHelper.DataBase = Path.Combine(_dir, "TELBEZO3.0.0.0_Normal.dbl");
            CacheService.Current = new CurrentInfo { User = new UserInfoVModel { UserName = "alice" }, Version = "3.0.0.0" };
            EventAggregatorHelper.EventAggregator = new EventAggregator();
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe(arg => _messages.Enqueue((arg.MessageName, (object)arg.MessageData)), ThreadOption.PublisherThread, true, arg => true);
        }

        public void Dispose()
        {
            if (_server != null)
            {
                ClientManager.Close();
                _server.Dispose();
            }
            STSHelper.DataBase = _original;
            CacheService.Current = new CurrentInfo();
            EventAggregatorHelper.EventAggregator = null;
            try
            {
                Directory.Delete(_dir, true);
            }
            catch (IOException)
            {
            }
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        async Task LoginAsync()
        {
            var port = FreePort();
            _server = new TranslationServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationServer.json"), Path.Combine(_dir, "server"));
            _server.Start(port, FreePort());
            ClientManager.Init("127.0.0.1", port, Path.Combine(_dir, "temp"));
            await ClientManager.ConnectAsync();
            await ClientManager.LoginAsync("alice", "alice123", LoginApp.TELBEZO);
        }

        string NewFile(string name, string text)
        {
            var path = Path.Combine(_dir, "src", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        string TargetDir()
        {
            var dir = Path.Combine(_dir, "tgt");
            Directory.CreateDirectory(dir);
            return dir;
        }

        object[] Sent(string name)
        {
            return _messages.Where(m => m.Name == name).Select(m => m.Data).ToArray();
        }

        static LocalEventModel[] LocalEvents()
        {
            return new LocalClientService().FindDatas<long, LocalEventModel>("Table_OpenTranslatedFiles").ToArray();
        }

        [Fact]
        public async Task HandleTransAction_TranslatesTheFile_AndRecordsTheSuccessfulLocalEvent()
        {
            await LoginAsync();
            var src = NewFile("hello.txt", "hello world");

            await new TranslateCircleViewModel().HandleTransAction(src, TargetDir(), LanguageType.en, LanguageType.zs);

            var target = (string)Sent("UpdateTranslateFileName").Single();
            Assert.True(File.Exists(target));
            Assert.Equal(TargetDir(), Path.GetDirectoryName(target));
            Assert.Equal(new object[] { true, false }, Sent("UpdateTranslateStatus"));
            Assert.Equal(TransFileType.Text, (TransFileType)Sent("UpdateTranslateFileType").Single());
            var localEvent = LocalEvents().Single();
            Assert.Equal("Successed", localEvent.Tag);
            Assert.Equal("Translate", localEvent.EventType);
            Assert.Contains(Path.GetFileName(target), localEvent.Info);
            Assert.False(CacheService.Current.IsTranslating);
        }

        [Fact]
        public async Task HandleTransAction_OfAMissingFile_RethrowsAndRecordsTheFailedLocalEvent()
        {
            await LoginAsync();
            var src = Path.Combine(_dir, "src", "missing.txt");

            await Assert.ThrowsAnyAsync<Exception>(() => new TranslateCircleViewModel().HandleTransAction(src, TargetDir(), LanguageType.en, LanguageType.zs));

            Assert.Equal(false, Sent("UpdateTranslateStatus").Last());
            Assert.Empty(Sent("UpdateTranslateFileName"));
            Assert.Equal("Failed", LocalEvents().Single().Tag);
            Assert.False(CacheService.Current.IsTranslating);
        }

        [Fact]
        public async Task HandleTransAction_InABatch_MarksTheFileAndMovesToTheNextOne()
        {
            await LoginAsync();
            var first = NewFile("one.txt", "hello");
            var second = NewFile("two.txt", "world");
            CacheService.Current.IsBatchTranslate = true;
            var vm = new TranslateCircleViewModel { BatchFiles = new[] { first, second }, FailedBatchFiles = new System.Collections.Generic.List<string>() };

            await vm.HandleTransAction(first, TargetDir(), LanguageType.en, LanguageType.zs, true);

            Assert.Equal(1, vm.BatchIndex);
            Assert.Equal((0, "Successed"), ((int, string))Sent("UpdateBatchFiles").Single());
            Assert.Single(Sent("HandleBatchTranslate"));
            Assert.Empty(Sent("UpdateTranslateFileName"));
            Assert.Equal("Successed", LocalEvents().Single().Tag);
        }

        [Fact]
        public async Task TextTranslate_GetTranslateText_ReturnsTheServersTranslation()
        {
            await LoginAsync();
            var vm = new TextTranslateViewViewModel();

            var text = await vm.GetTranslateText("hello world", "en", "zs", EBilingualType.SourceText);

            Assert.Equal(await ClientManager.Proxy.TranslateTextsAsync(new TranslateTextsParam { SrcContent = "hello world", SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.zs, EBilingualType = EBilingualType.SourceText }), text);
            Assert.False(string.IsNullOrEmpty(text));
            Assert.False(vm.IsTranslating);
        }
    }
}

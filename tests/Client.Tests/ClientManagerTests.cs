/*
 * Integration tests of the static ClientManager against a translation server that TestFolder hosts
 * in-process on loopback ports. Calls go over gRPC through NetRpc, and the web app URL calls go
 * over HTTP on a second port. Most tests first log in through TestFolder.LoginAsync, because
 * ClientManager's connection and session are static. They then check login faults, account
 * language and domain lists, file translation and file libraries, memory import, PDF operations
 * read back with PdfSharp, text sharing, web app URLs, and faults for an ended or displaced
 * session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading.Tasks;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.Model;
using Core.Model.PdfConvert;
using NetRpc;
using NetRpc.Grpc;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// ClientManager against the stand-in translation server, hosted in-process on free loopback ports.
    /// </summary>
    public class ClientManagerTests : IDisposable
    {
        /// <summary>
        /// StartServer is chained so that each test, a new instance under xUnit, gets a running
        /// server in its own folder. Port is the gRPC port, and HttpPort serves the web app.
        /// </summary>
        readonly TestFolder _folder = new TestFolder().StartServer();

        public void Dispose()
        {
            _folder.Dispose();
        }

        /// <summary>
        /// Root of the web app endpoints, with the trailing slash the URL calls are given.
        /// </summary>
        string BaseAddress => $"http://127.0.0.1:{_folder.HttpPort}/";

        /// <summary>Translates a text file made here from English to Chinese into tgtDir.</summary>
        async Task<string> MergeTranslateAsync(string fileName, string text, string tgtDir)
        {
            // Languages are fixed at en to zs. The caller picks the target folder, and the
            // returned path is where the translated file was written.
            var src = _folder.NewFile(fileName, text);
            return await ClientManager.MergeTranslateFileAsync(new TranslateParam
            {
                SrcFullPath = src, SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.zs, TgtDir = tgtDir
            });
        }

        string NewPdf(string name, int pages)
        {
            // Writes a PDF of blank pages, since only page counts and rotation are checked later.
            var path = Path.Combine(_folder.NewDir("src"), name);
            using (var doc = new PdfDocument())
            {
                for (var i = 0; i < pages; i++)
                {
                    doc.AddPage();
                }
                doc.Save(path);
            }
            return path;
        }

        static int PageCount(string path, string password = null)
        {
            // Import mode only reads. Without a password an encrypted file fails to open, which
            // the encryption check relies on, and with the open password it opens.
            using (var doc = password == null ? PdfReader.Open(path, PdfDocumentOpenMode.Import) : PdfReader.Open(path, password, PdfDocumentOpenMode.Import))
            {
                return doc.PageCount;
            }
        }

        [Fact]
        public async Task Login_with_the_client_edition_domain_accepts_the_account_password_and_rejects_a_wrong_one()
        {
            await ClientManager.ConnectAsync();
            // The domain argument is the client configuration's DomainType text converted to the
            // enum, so the login uses the domain the client edition is set to.
            var result = await ClientManager.LoginAsync("alice", "alice123", LoginApp.TELBEZO, Client.Service.StaticService.UserConfigurationExtession.ToEnum<DomainType>(new Client.Service.StaticService.CurrentInfo().DomainType));
            Assert.False(string.IsNullOrEmpty(result.SessionId));

            await ClientManager.ConnectAsync();
            // A wrong password and an unknown user surface as distinct typed faults, not as an
            // empty result.
            await Assert.ThrowsAsync<FaultException<UserNameOrPasswordIsWrongException>>(() => ClientManager.LoginAsync("alice", "wrong", LoginApp.TELBEZO));
            await Assert.ThrowsAsync<FaultException<UserNameDoNotExistException>>(() => ClientManager.LoginAsync("nobody", "x", LoginApp.TELBEZO));
        }

        [Fact]
        public async Task Connect_fails_when_no_server_listens()
        {
            // FreePort gives a port nobody listens on, so connecting after Init repoints
            // ClientManager fails with SocketException.
            ClientManager.Init("127.0.0.1", TestFolder.FreePort(), Path.Combine(_folder.Dir, "temp"));
            await Assert.ThrowsAsync<SocketException>(() => ClientManager.ConnectAsync());
        }

        [Fact]
        public async Task User_language_list_is_the_account_languages()
        {
            await TestFolder.LoginAsync();
            var list = await ClientManager.GetUserLanguageTypeListAsync();
            // The order zs, en, ja is asserted, so it must match the account's language order on
            // the server.
            Assert.Equal(new[] { "zs", "en", "ja" }, list.Select(l => l.Value));
        }

        [Fact]
        public async Task User_domain_types_are_the_account_ones_the_client_knows_and_only_they_can_be_chosen()
        {
            await TestFolder.LoginAsync();
            var types = await ClientManager.GetUserDomainTypesAsync();
            // Codes are compared in order. Choosing Law, one of them, succeeds, while Ug is
            // expected to be rejected with WrongDomainTypeException.
            Assert.Equal(new[] { "Univeral", "Law", "Patent" }, types.Select(t => t.Code).ToArray());

            await ClientManager.SetUserCurrentDomainTypeAsync((int)DomainType.Law);
            await Assert.ThrowsAsync<FaultException<WrongDomainTypeException>>(() => ClientManager.SetUserCurrentDomainTypeAsync((int)DomainType.Ug));
        }

        [Fact]
        public async Task MergeTranslateFile_puts_the_translated_file_in_the_target_folder()
        {
            await TestFolder.LoginAsync();
            var tgtDir = _folder.NewDir("tgt");

            var path = await MergeTranslateAsync("report.txt", "Hello world. Nice day.\nThank you.", tgtDir);

            Assert.Equal(tgtDir, Path.GetDirectoryName(path));
            // Each line is translated sentence by sentence. Sentences the server knows are
            // replaced, and "Nice day." is left in English.
            Assert.Equal(new[] { "你好，世界。 Nice day.", "谢谢。" }, File.ReadAllLines(path));
        }

        [Fact]
        public async Task TranslateFileByFileLibId_uses_the_corrected_file_items()
        {
            await TestFolder.LoginAsync();
            await MergeTranslateAsync("notes.txt", "Good morning.", _folder.NewDir("first"));
            // The library entry is found by the source file's name after the first translation.
            var fileLibId = (await ClientManager.Proxy.GetFileLibsAsync(null, null, 0, 0, null, null, null, null)).Result.Single(f => f.Name == "notes.txt").Id;
            var item = (await ClientManager.Proxy.GetFileItemsAsync(fileLibId)).Single();
            Assert.Equal("早上好。", item.TgtContent);
            // The stored target of the only item is edited. Translating by library id must then
            // return the edited text, not a fresh translation.
            await ClientManager.Proxy.UpdateFileItemsAsync(new List<Core.ClientService.Model.UpdateFileItem> { new Core.ClientService.Model.UpdateFileItem { Id = item.Id, TgtContent = "早安。" } });

            // The result is a zip path, and the zip's Tgt.txt entry holds the edited target.
            var zipPath = await ClientManager.TranslateFileByFileLibId(fileLibId, _folder.NewDir("tgt"), EBilingualType.None, RunMode.Default, TranslateMode.OptimizeSpeed);

            using (var zip = ZipFile.OpenRead(zipPath))
            using (var reader = new StreamReader(zip.GetEntry("Tgt.txt").Open()))
            {
                Assert.Equal("早安。", reader.ReadToEnd().Trim());
            }
        }

        [Fact]
        public async Task ImportMemoryLib_adds_the_pairs_used_by_text_translation()
        {
            await TestFolder.LoginAsync();
            var lib = (await ClientManager.Proxy.GetMemoryLibsAsync()).Single();
            // Each pair line holds source and target separated by a tab.
            var pairs = _folder.NewFile("pairs.txt", "Nice day.\t美好的一天。\n");

            await ClientManager.ImportMemoryLibAsync(lib.Id, pairs);

            var text = await ClientManager.Proxy.TranslateTextsAsync(new TranslateTextsParam { SrcContent = "Nice day. Bye.", SrcLanguageType = LanguageType.en, TgtLanguageType = LanguageType.zs });
            // Only the imported sentence is translated, and "Bye." is kept as written.
            Assert.Equal("美好的一天。 Bye.", text);
        }

        [Fact]
        public async Task Pdf_merge_split_rotate_encrypt_and_decrypt()
        {
            await TestFolder.LoginAsync();
            var a = NewPdf("a.pdf", 2);
            var b = NewPdf("b.pdf", 3);

            var merged = _folder.NewDir("merged");
            await ClientManager.MergePdfAsync(new List<string> { a, b }, merged);
            // Merging the 2- and 3-page files gives one file of 5 pages.
            Assert.Equal(5, PageCount(Directory.GetFiles(merged).Single()));

            var split = _folder.NewDir("split");
            await ClientManager.SplitPdfAsync(b, split, new List<int> { 2 });
            // Splitting the 3-page file at page 2 starts a new part there, giving files of 1 and 2
            // pages in file-name order.
            Assert.Equal(new[] { 1, 2 }, Directory.GetFiles(split).OrderBy(f => f).Select(f => PageCount(f)));

            var rotated = _folder.NewDir("rotated");
            await ClientManager.PdfRotateAsync(a, rotated, new List<PdfPageRotate> { new PdfPageRotate { PageNum = 2, RotateDegree = 90 } });
            using (var doc = PdfReader.Open(Directory.GetFiles(rotated).Single(), PdfDocumentOpenMode.Import))
            {
                // PageNum counts from one, so rotating page 2 by 90 leaves page 1 at 0.
                Assert.Equal(new[] { 0, 90 }, doc.Pages.Cast<PdfPage>().Select(p => p.Rotate));
            }

            var encrypted = _folder.NewDir("encrypted");
            await ClientManager.EncryptPdfAsync(a, encrypted, "open", "modify");
            var encryptedPath = Directory.GetFiles(encrypted).Single();
            // Without a password the encrypted file fails to open, and with the open password it
            // shows both pages.
            Assert.ThrowsAny<Exception>(() => PageCount(encryptedPath));
            Assert.Equal(2, PageCount(encryptedPath, "open"));

            var decrypted = _folder.NewDir("decrypted");
            await ClientManager.DecryptPdfAsync(encryptedPath, decrypted, "open", "modify");
            // Decrypting with both passwords gives a file that opens with no password.
            Assert.Equal(2, PageCount(Directory.GetFiles(decrypted).Single()));
        }

        [Fact]
        public async Task Pdf_operation_on_an_encrypted_pdf_surfaces_the_fault()
        {
            await TestFolder.LoginAsync();
            var encrypted = _folder.NewDir("encrypted");
            await ClientManager.EncryptPdfAsync(NewPdf("a.pdf", 2), encrypted, "open", "modify");

            // Even with an empty rotation list, an encrypted input surfaces
            // PdfIsEncryptedException.
            await Assert.ThrowsAsync<FaultException<PdfIsEncryptedException>>(() =>
                ClientManager.PdfRotateAsync(Directory.GetFiles(encrypted).Single(), _folder.NewDir("rotated"), new List<PdfPageRotate>()));
        }

        [Fact]
        public async Task ShareTranslateTexts_sends_the_texts_with_their_translation()
        {
            await TestFolder.LoginAsync();
            var txt = _folder.NewFile("texts.txt", "Thank you.\n");

            await ClientManager.ShareTranslateTextsAsync(txt, "bob@example.com", LanguageType.en, LanguageType.zs);

            Assert.Equal(new[] { "Thank you.", "谢谢。" }, File.ReadAllLines(Path.Combine(_folder.Server.DataDir, "shared", "bob@example.com", "texts.txt")));
        }

        [Fact]
        public async Task Web_app_urls_name_the_signed_in_account_and_the_file()
        {
            // No gRPC login happens first. The URL calls sign in with the account and password
            // themselves, and a wrong password surfaces as AuthenticationException.
            var chat = await ClientManager.CreateChatUrl(BaseAddress, "alice", "alice123");
            Assert.Contains("account=alice", chat);

            var edit = await ClientManager.CreateTranslatedEditUrlAsync(BaseAddress, "alice", "alice123", 42, "report.docx");
            Assert.Contains("account=alice", edit);
            Assert.Contains("fileId=42", edit);
            Assert.Contains("fileName=report.docx", edit);

            await Assert.ThrowsAsync<AuthenticationException>(() => ClientManager.CreateChatUrl(BaseAddress, "alice", "wrong"));
        }

        [Fact]
        public async Task Call_after_the_session_ends_surfaces_the_fault()
        {
            await TestFolder.LoginAsync();
            // Logging out through Proxy ends the server session, so ClientManager's next call
            // faults with SessionDoNotExistException.
            await ClientManager.Proxy.LogoutAsync();

            await Assert.ThrowsAsync<FaultException<SessionDoNotExistException>>(() => ClientManager.GetUserDomainTypesAsync());
        }

        [Fact]
        public async Task Login_elsewhere_raises_AccountLoginedOnOtherPlace()
        {
            await TestFolder.LoginAsync();
            var raised = false;
            EventHandler handler = (s, e) => raised = true;
            // The event is static, so the finally removes the handler to keep it from reaching
            // other tests.
            ClientManager.AccountLoginedOnOtherPlace += handler;
            try
            {
                // A second client on the gRPC port gets a session id from GetUserTypeAsync, sends
                // it as the sid header and logs in as the same account. The first client's next
                // call then faults and raises the event.
                using (var other = NetRpcManager.CreateClientProxy<IClientService>(new GrpcClientOptions { Host = "127.0.0.1", Port = _folder.Port }))
                {
                    var type = await other.Proxy.GetUserTypeAsync("alice");
                    other.AdditionHeader["sid"] = type.SessionId;
                    await other.Proxy.LoginAsync(new LoginParam { UserName = "alice", Password = "alice123" });
                }

                await Assert.ThrowsAsync<FaultException<UserLoginedOnOtherPlaceException>>(() => ClientManager.GetUserDomainTypesAsync());
                Assert.True(raised);
            }
            finally
            {
                ClientManager.AccountLoginedOnOtherPlace -= handler;
            }
        }
    }
}

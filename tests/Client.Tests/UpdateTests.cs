/*
 * Tests the update client and the menu update flow against an in-process update service. The
 * constructor builds the service's data folder with two version folders for the tag; the newest
 * holds a text file and a 300000-byte file in a subfolder. The host binds to port 0, and
 * ClientManager is initialized with the host's chosen port, a download folder under the test
 * directory and the tag. Dispose closes the host before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Lib.Update.Client;
using Lib.Update.DataContract;
using Lib.Wcf.Service;
using Update.Entry;
using Update.Entry.Base;
using Xunit;

namespace Client.Tests
{
    public class UpdateTests : IDisposable
    {
        private const string Tag = "TELBEZO";
        /// <summary>
        /// A bare TestFolder without store or server, used only as the temp directory.
        /// </summary>
        private readonly TestFolder _folder = new TestFolder();
        private readonly ServiceHost<IUpdateService> _host;

        public UpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder.Dir, "data", Tag, "1.0.0.0"));
            var newest = Path.Combine(_folder.Dir, "data", Tag, "1.2.0.0");
            Directory.CreateDirectory(Path.Combine(newest, "Update"));
            File.WriteAllText(Path.Combine(newest, "readme.txt"), "1.2");
            // Its exact length is asserted after download, proving the file survives packing and
            // extraction intact.
            File.WriteAllBytes(Path.Combine(newest, "Update", "tool.bin"), new byte[300000]);
            // Port 0 lets the host pick a free port, which is read from _host.Port after Open.
            _host = new ServiceHost<IUpdateService>(new UpdateServer.UpdateService(Path.Combine(_folder.Dir, "data")), "127.0.0.1", 0);
            _host.Open();
            ClientManager.Init("127.0.0.1", _host.Port, Path.Combine(_folder.Dir, "tmp"), Tag);
        }

        public void Dispose()
        {
            _host.Close();
            _folder.Dispose();
        }

        /// <summary>The updater's check from the menu, against the server on the given port, for the given running version.</summary>
        private static UpdateEntry NewEntry(int port, Version version, Action noUpdate, Action<Exception> error)
        {
            var entry = new UpdateEntry(new UpdateEntryParas
            {
                Server = "127.0.0.1",
                Port = port,
                Tag = Tag,
                Version = version,
                UpdateName = "UpdateTests",
                Type = UpdateType.TELBEZO,
                IsFromMenu = true,
                NoUpdateToMenuAction = noUpdate,
                ErrorAction = error
            });
            // The skip check answers false for every version.
            entry.CheckIsSkip = v => false;
            return entry;
        }

        // jobs

        [Fact]
        public async Task CheckVersion_OlderVersionNeedsUpdate_SameVersionDoesNot()
        {
            var older = await ClientManager.Proxy.CheckVersionAsync(new Version(1, 0, 0, 0), Tag);
            var same = await ClientManager.Proxy.CheckVersionAsync(new Version(1, 2, 0, 0), Tag);

            Assert.True(older.NeedUpdate);
            Assert.Equal(new Version(1, 2, 0, 0), older.NewVersion);
            Assert.False(same.NeedUpdate);
        }

        [Fact]
        public async Task Download_ReportsProgressAndReturnsFolderWithTheZipsFiles()
        {
            var percents = new List<double>();

            // The callback collects each progress percentage; the last one must be 100 to within 3
            // decimal places.
            var folder = await ClientManager.DownloadAsync(p => percents.Add(p));

            Assert.Equal("1.2", File.ReadAllText(Path.Combine(folder, "readme.txt")));
            Assert.Equal(300000, new FileInfo(Path.Combine(folder, "Update", "tool.bin")).Length);
            // The downloaded archive under tmp/tag must be deleted after extraction.
            Assert.False(File.Exists(Path.Combine(_folder.Dir, "tmp", Tag, "Download.zip")));
            Assert.NotEmpty(percents);
            Assert.Equal(100d, percents[percents.Count - 1], 3);
        }

        [Fact]
        public async Task UpdateEntry_NoUpdateNeeded_EndsInNoUpdateToMenuAction()
        {
            var noUpdate = false;
            Exception error = null;
            // The running version equals the newest, so the flow should end in the no-update
            // action and never call the error action.
            var entry = NewEntry(_host.Port, new Version(1, 2, 0, 0), () => noUpdate = true, ex => error = ex);

            await entry.Update();

            Assert.Null(error);
            Assert.True(noUpdate);
        }

        // branches and error paths

        [Fact]
        public async Task Download_Again_ReplacesThePreviousFolder()
        {
            // A file added after the first download marks the folder's old contents.
            var first = await ClientManager.DownloadAsync(p => { });
            File.WriteAllText(Path.Combine(first, "stale.txt"), "old");

            var second = await ClientManager.DownloadAsync(p => { });

            // The same path is returned, and the added file is gone, so the folder is cleared
            // before the second extraction.
            Assert.Equal(first, second);
            Assert.False(File.Exists(Path.Combine(second, "stale.txt")));
            Assert.True(File.Exists(Path.Combine(second, "readme.txt")));
        }

        [Fact]
        public async Task UpdateEntry_ServerUnreachable_EndsInErrorAction()
        {
            // The port is captured before Close, so the entry points at a port with no listener.
            // Dispose later calls Close on the host again.
            var port = _host.Port;
            _host.Close();
            var noUpdate = false;
            Exception error = null;
            var entry = NewEntry(port, new Version(1, 0, 0, 0), () => noUpdate = true, ex => error = ex);

            await entry.Update();

            Assert.NotNull(error);
            Assert.False(noUpdate);
        }
    }
}

/*
 * Builds a per-test sandbox in a unique temp directory. UseStore points the client's database path
 * and cached current user into it, and StartServer runs a translation server on two free loopback
 * ports and initializes ClientManager against it. Both return the same instance, so they chain
 * inside a field initializer. Dispose undoes what was set up in order: it closes the client and
 * then the server, restores the saved database path, resets the cached info and deletes the
 * directory.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Client.Common.Base;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;

namespace Client.Tests
{
    /// <summary>
    /// A temporary folder removed after the test; on request the local store in it with a signed-in user, and the stand-in
    /// translation server on free loopback ports with ClientManager pointed at it, stopped afterwards.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        /// <summary>
        /// Captured at construction, before UseStore changes it, so Dispose can put the previous
        /// value back.
        /// </summary>
        readonly string _dataBase = STSHelper.DataBase;
        bool _store;

        public TestFolder()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>
        /// The Guid in "N" format is 32 hex digits without dashes, giving each instance its own
        /// directory name. This initializer runs before the constructor body creates the directory.
        /// </summary>
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "ClientTests_" + Guid.NewGuid().ToString("N"));

        public TranslationServer.Server Server { get; private set; }

        public int Port { get; private set; }

        public int HttpPort { get; private set; }

        public TestFolder UseStore(string userName = "alice")
        {
            _store = true;
            // The database file lives under Dir, so it is removed with the folder.
            STSHelper.DataBase = Path.Combine(Dir, "TELBEZO3.0.0.0_Normal.dbl");
            CacheService.Current = new CurrentInfo { User = new UserInfoVModel { UserName = userName }, Version = "3.0.0.0" };
            return this;
        }

        public TestFolder StartServer()
        {
            Port = FreePort();
            HttpPort = FreePort();
            Server = new TranslationServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationServer.json"), Path.Combine(Dir, "server"));
            Server.Start(Port, HttpPort);
            // ClientManager is static, so the client targets only the most recently started
            // server.
            ClientManager.Init("127.0.0.1", Port, Path.Combine(Dir, "temp"));
            return this;
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free loopback port; the listener is stopped again
        /// so the server can bind that port.
        /// </summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static async Task LoginAsync()
        {
            await ClientManager.ConnectAsync();
            await ClientManager.LoginAsync("alice", "alice123", LoginApp.TELBEZO);
        }

        public string NewDir(string name)
        {
            var dir = Path.Combine(Dir, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public string NewFile(string name, string text)
        {
            var path = Path.Combine(NewDir("src"), name);
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            // Server is non-null only after StartServer. The client is closed first, while the
            // server is still running.
            if (Server != null)
            {
                ClientManager.Close();
                Server.Dispose();
            }
            // Restored only if UseStore ran, so a plain folder leaves the global settings alone.
            if (_store)
            {
                STSHelper.DataBase = _dataBase;
                CacheService.Current = new CurrentInfo();
            }
            try
            {
                // The delete is recursive; an IOException is swallowed so a file still in use does
                // not fail teardown, and the folder is left behind instead.
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

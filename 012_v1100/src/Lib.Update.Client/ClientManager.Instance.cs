using System;
using System.Threading.Tasks;
using Lib.Update.DataContract;

namespace Lib.Update.Client
{
    public partial class ClientManager
    {
        private readonly string _ip;
        private readonly int _port;
        private readonly string _folder;
        private readonly Action<string, Exception> _error;

        /// <summary>
        /// The instance only keeps settings; each call reruns the static Init, which reconnects and
        /// replaces the proxy, folder and tag shared by all instances.
        /// </summary>
        public ClientManager(string ip, int port, string tempFolder, Action<string, Exception> error)
        {
            _ip = ip;
            _port = port;
            _folder = tempFolder;
            _error = error;
        }

        public async Task<CheckVersionResult> CheckVersionAsync(Version currVer, string tag)
        {
            try
            {
                Init(_ip, _port, _folder, tag);
                return await Proxy.CheckVersionAsync(currVer, tag);
            }
            catch (Exception ex)
            {
                // The callback gets the method name and tag, then the exception is rethrown so
                // callers still observe the failure.
                _error?.Invoke($"CheckVersionAsync {tag}", ex);
                throw;
            }
        }

        // 返回解压后的目录
        public async Task<string> DownloadAsync(string tag, Action<double> prog)
        {
            try
            {
                Init(_ip, _port, _folder, tag);
                return await DownloadAsync(prog);
            }
            catch (Exception ex)
            {
                _error?.Invoke($"DownloadAsync {tag}", ex);
                throw;
            }
        }
    }
}

/*
 * Downloads an update package for the configured tag over a WCF connection, saves it as a zip,
 * extracts it and returns the extracted folder. Init must run first: it sets the shared static
 * temp folder, tag and proxy that DownloadAsync reads. Progress from the transfer is passed to the
 * caller's callback as a percent.
 */
using Lib.Base;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Lib.Update.DataContract;
using Lib.Wcf.Service;
using Lib.Log;

namespace Lib.Update.Client
{
    using Lib.Transfer;
    using Lib.Wcf.Client;

    public partial class ClientManager
    {
        private static string _tempFolder;
        private static string _tag; // 标记（版本）
        /// <summary>
        /// Stays null until Init runs, so reading Proxy before Init throws.
        /// </summary>
        private static ClientResetProxy<IUpdateService> UpdateProxy;
        public static IUpdateService Proxy
        {
            get { return UpdateProxy.Proxy; }
        }

        #region 日志

        private static readonly LogWrapper Log = new LogWrapper("ClientProxy", false);

        #endregion

        #region 初始化

        public static void Init(string ip, int port, string tempFolder, string tag)
        {
            Log.Info($"ClientManager Init start. {ip}:{port} {tempFolder}, {tag}");
            _tempFolder = tempFolder;
            _tag = tag;
            UpdateProxy = new ClientResetProxy<IUpdateService>(ip, ClientBindingType.NetTcp, port: port);
            UpdateProxy.Connect();
        }

        #endregion

        #region 升级

        // 返回解压后的目录
        public static async Task<string> DownloadAsync(Action<double> prog)
        {
            // Example: tempFolder "C:\tmp" and tag "v2" give "C:\tmp\v2", with the zip at
            // "C:\tmp\v2\Download.zip" and extraction into "C:\tmp\v2\src".
            var tempPath = Path.Combine(_tempFolder, _tag); // 临时目录
            // 先直接下载下来
            var downLoadResult = await Proxy.DownLoadAsync(new Tag(_tag));
            // 开始接收文件
            // 保存成zip
            var zipFile = Path.Combine(tempPath, "Download.zip");

            await DownloadInnerAsync(downLoadResult.Stream, downLoadResult.StreamLength, zipFile, prog);

            var newDictory = Path.Combine(tempPath, "src");
            // 删除之前存在的临时文件夹
            if (Directory.Exists(newDictory))
            {
                // ExtractToDirectory fails on files that already exist, so the earlier extraction
                // is removed first.
                await newDictory.DeleteDirectoryAsync(true, Log.Error);
            }
            // 解压文件
            ZipFile.ExtractToDirectory(zipFile, newDictory);
            // 删除Zip文件
            await zipFile.DeleteFileAsync(Log.Error);

            return newDictory;
        }

        private static async Task DownloadInnerAsync(Stream stream, long streamLength, string tgtFullPath, Action<double> prog)
        {
            // Clears any leftover zip from a previous run before the stream is written to that
            // path.
            await tgtFullPath.DeleteFileAsync(Log.Error, false);

            var tran = new SimpleTransfer(
                new TransferPath(
                    new SourcePath(
                        new StreamPath(stream, streamLength)),
                    new TargetPath(
                        new LocalDiskPath(tgtFullPath))));
            // Each progress event forwards its Percent, so the caller's prog must not be null.
            tran.Progress += (s, e) => { prog(e.Percent); };
            await tran.TransferAsync();
        }

        #endregion
    }
}

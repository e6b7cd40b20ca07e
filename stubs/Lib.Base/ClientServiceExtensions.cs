// Stand-in for the maker's Lib.Base helpers that Core.ClientService.Client calls: file deletion, free file/folder names, time stamps.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Lib.Base
{
    public static partial class FileHelper
    {
        public static async Task DeleteFileAsync(string fullPath, Action<string, Exception> logError = null, bool throwOnError = false)
        {
            try
            {
                if (File.Exists(fullPath))
                {
                    await Task.Run(() => File.Delete(fullPath));
                }
            }
            catch (Exception ex)
            {
                logError?.Invoke($"DeleteFileAsync {fullPath}", ex);
                if (throwOnError)
                {
                    throw;
                }
            }
        }
    }

    public static partial class OtherExtensions
    {
        private static long _lastTicks;

        /// <summary>
        /// 当前时间的时间戳，每次调用都不相同
        /// </summary>
        public static string GetTimeStampString()
        {
            long last, ticks;
            do
            {
                last = System.Threading.Interlocked.Read(ref _lastTicks);
                ticks = Math.Max(DateTime.Now.Ticks, last + 1);
            }
            while (System.Threading.Interlocked.CompareExchange(ref _lastTicks, ticks, last) != last);
            return new DateTime(ticks).ToString("yyyyMMddHHmmssfffffff");
        }
    }

    public static partial class ClientServiceExtensions
    {
        /// <summary>
        /// 进度百分比（0-100）
        /// </summary>
        public static double GetProgressPercent(this long currSize, long totalSize)
        {
            return totalSize <= 0 ? 100 : Math.Min(100, currSize * 100d / totalSize);
        }

        /// <summary>
        /// path已存在时依次加上 (1)、(2)... 直到找到不存在的文件名
        /// </summary>
        public static string GetNotExistFilePath(this string path)
        {
            var dir = Path.GetDirectoryName(path) ?? "";
            var name = Path.GetFileNameWithoutExtension(path);
            var ext = Path.GetExtension(path);
            var r = path;
            for (var i = 1; File.Exists(r) || Directory.Exists(r); i++)
            {
                r = Path.Combine(dir, $"{name}({i}){ext}");
            }
            return r;
        }

        public static string GetNotExistDirPath(this string path)
        {
            var r = path;
            for (var i = 1; Directory.Exists(r) || File.Exists(r); i++)
            {
                r = $"{path}({i})";
            }
            return r;
        }
    }
}

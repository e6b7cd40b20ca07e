// Stand-in for the maker's Lib.Base helpers that Lib.Update.Client calls: file and folder deletion as string extensions.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Lib.Base
{
    public static partial class UpdateExtensions
    {
        public static Task DeleteFileAsync(this string fullPath, Action<string, Exception> logError = null, bool throwOnError = false)
        {
            return FileHelper.DeleteFileAsync(fullPath, logError, throwOnError);
        }

        public static async Task DeleteDirectoryAsync(this string path, bool recursive, Action<string, Exception> logError = null)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    await Task.Run(() => Directory.Delete(path, recursive));
                }
            }
            catch (Exception ex)
            {
                logError?.Invoke($"DeleteDirectoryAsync {path}", ex);
            }
        }
    }
}

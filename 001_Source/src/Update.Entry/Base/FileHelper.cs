using System.IO;

namespace Update.Entry.Base
{
    public static class FileHelper
    {
        /// <summary>
        /// 复制目录（含子目录）
        /// </summary>
        public static void CopyDirectory(string sourceDir, string targetDir, bool overwrite)
        {
            // The target is created first so File.Copy has a folder to write into. When overwrite
            // is false, copying onto an existing file throws and the rest of the copy stops.
            Directory.CreateDirectory(targetDir);
            foreach (var file in Directory.GetFiles(sourceDir))
            {
                File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)), overwrite);
            }
            foreach (var dir in Directory.GetDirectories(sourceDir))
            {
                CopyDirectory(dir, Path.Combine(targetDir, Path.GetFileName(dir)), overwrite);
            }
        }
    }
}

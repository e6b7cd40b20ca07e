/*
 * Turns start-with-Windows on or off by creating or deleting a .lnk shortcut in the current user's
 * Startup folder through the WScript.Shell COM object. A static check scans that folder for any
 * shortcut that points at a given executable.
 */
using System;
using System.IO;

namespace Client.Service.StaticService
{
    /// <summary>
    /// 开机启动：在启动文件夹中建立或删除程序的快捷方式
    /// </summary>
    public class AutoRun
    {
        private readonly string quickName;
        private readonly string exePath;

        public AutoRun(string quickName, string exePath)
        {
            this.quickName = quickName;
            this.exePath = exePath;
        }

        private static string StartupDirectory => Environment.GetFolderPath(Environment.SpecialFolder.Startup);

        public bool SetMeAutoStart(bool isAutoRun)
        {
            // Only the shortcut named quickName is touched, so a shortcut to the same exe under
            // another name stays. The method returns true on both paths, and failures come out as
            // exceptions.
            var lnkPath = Path.Combine(StartupDirectory, quickName + ".lnk");
            if (!isAutoRun)
            {
                if (File.Exists(lnkPath))
                {
                    File.Delete(lnkPath);
                }
                return true;
            }
            // With true, GetTypeFromProgID throws if WScript.Shell is not registered.
            // CreateShortcut opens or starts the .lnk, and Save overwrites any existing file.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
            dynamic shortcut = shell.CreateShortcut(lnkPath);
            shortcut.TargetPath = exePath;
            shortcut.WorkingDirectory = Path.GetDirectoryName(exePath);
            shortcut.Save();
            return true;
        }

        public static bool HasAutoRunInk(string exePath)
        {
            if (!Directory.Exists(StartupDirectory))
            {
                return false;
            }
            dynamic shell = null;
            // Matches on the target path, not the file name, with a case-insensitive raw string
            // compare, so the same file spelled another way won't match. The COM object is created
            // only once a .lnk is found.
            foreach (var lnk in Directory.GetFiles(StartupDirectory, "*.lnk"))
            {
                shell = shell ?? Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
                string target = shell.CreateShortcut(lnk).TargetPath;
                if (string.Equals(target, exePath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

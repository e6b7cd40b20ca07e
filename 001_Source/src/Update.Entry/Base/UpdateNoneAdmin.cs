using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Update.Entry.Base
{
    /// <summary>
    /// 以桌面（非管理员）用户身份启动程序：借用桌面外壳进程的令牌
    /// </summary>
    public static class UpdateNoneAdmin
    {
        /// <summary>
        /// Throws InvalidOperationException when there is no shell window, and Win32Exception when
        /// any token or launch step fails. The new process's handles are closed at once, so the
        /// caller cannot wait on it.
        /// </summary>
        public static void RunAsDesktopUser(string fileName, string arguments)
        {
            IntPtr process = IntPtr.Zero, token = IntPtr.Zero, primaryToken = IntPtr.Zero;
            try
            {
                var shell = GetShellWindow();
                if (shell == IntPtr.Zero)
                {
                    throw new InvalidOperationException("No desktop shell window.");
                }
                // The process that owns the shell window supplies the desktop user's token.
                GetWindowThreadProcessId(shell, out var shellPid);
                process = OpenProcess(ProcessQueryInformation, false, shellPid);
                // Short-circuit order matters: the token is opened only if the process handle is
                // valid, and duplicated only if opening succeeded. The last error therefore
                // belongs to whichever call failed.
                if (process == IntPtr.Zero || !OpenProcessToken(process, TokenDuplicate, out token)
                    || !DuplicateTokenEx(token, PrimaryTokenAccess, IntPtr.Zero, SecurityImpersonation, TokenPrimary, out primaryToken))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                var si = new StartupInfo { cb = Marshal.SizeOf(typeof(StartupInfo)) };
                // The command line repeats the quoted file name as argument zero. The working
                // directory is the executable's own folder.
                if (!CreateProcessWithTokenW(primaryToken, 0, fileName, $"\"{fileName}\" {arguments}", 0, IntPtr.Zero, Path.GetDirectoryName(fileName), ref si, out var pi))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                CloseHandle(pi.hProcess);
                CloseHandle(pi.hThread);
            }
            finally
            {
                // Zero means the handle was never obtained, so a failure part-way closes only what
                // was opened.
                foreach (var handle in new[] { primaryToken, token, process })
                {
                    if (handle != IntPtr.Zero)
                    {
                        CloseHandle(handle);
                    }
                }
            }
        }

        private const uint ProcessQueryInformation = 0x0400;
        private const uint TokenDuplicate = 0x0002;
        private const uint PrimaryTokenAccess = 0x0001 | 0x0002 | 0x0008 | 0x0080 | 0x0100; // assign primary, duplicate, query, adjust default, adjust session id
        /// <summary>
        /// Impersonation level and primary token type, so the duplicate can start a process.
        /// </summary>
        private const int SecurityImpersonation = 2;
        private const int TokenPrimary = 1;

        /// <summary>
        /// Unicode layout passed to CreateProcessWithTokenW; cb must hold the struct size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct StartupInfo
        {
            public int cb;
            public string lpReserved, lpDesktop, lpTitle;
            public int dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
            public short wShowWindow, cbReserved2;
            public IntPtr lpReserved2, hStdInput, hStdOutput, hStdError;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ProcessInformation
        {
            public IntPtr hProcess, hThread;
            public int dwProcessId, dwThreadId;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetShellWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint access, bool inheritHandle, uint processId);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr process, uint access, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DuplicateTokenEx(IntPtr token, uint access, IntPtr attributes, int impersonationLevel, int tokenType, out IntPtr newToken);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CreateProcessWithTokenW(IntPtr token, int logonFlags, string applicationName, string commandLine, int creationFlags, IntPtr environment, string currentDirectory, ref StartupInfo startupInfo, out ProcessInformation processInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}

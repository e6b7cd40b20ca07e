/*
 * Types text into another application's window. Starting from the current foreground window, it
 * walks down the z-order to the first visible window that has a title. It brings that window to
 * the front and sends the text as SendKeys input, after escaping the characters SendKeys would
 * treat as commands.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Client.Modules.LoginV2.Models
{
    /// <summary>
    /// 把译文插入到之前使用的程序窗口
    /// </summary>
    public static class LocalHelper
    {
        /// <summary>
        /// Win32 GetWindow command for the next window lower in the z-order.
        /// </summary>
        private const uint GW_HWNDNEXT = 2;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 激活本窗口下方的第一个可见窗口，并把文本键入其中
        /// </summary>
        public static void InsertTargetWindowText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var target = GetWindow(GetForegroundWindow(), GW_HWNDNEXT);
            // Skips invisible windows and windows whose title is empty; running off the end of the
            // list leaves IntPtr.Zero.
            while (target != IntPtr.Zero && !(IsWindowVisible(target) && GetWindowTextLength(target) > 0))
            {
                target = GetWindow(target, GW_HWNDNEXT);
            }
            // Nothing is typed when no candidate exists or the activation is refused.
            if (target == IntPtr.Zero || !SetForegroundWindow(target))
            {
                return;
            }
            SendKeys.SendWait(ToSendKeys(text));
        }

        /// <summary>
        /// SendKeys 的转义：特殊字符加花括号，换行为回车
        /// </summary>
        private static string ToSendKeys(string text)
        {
            var builder = new StringBuilder();
            // CRLF is collapsed to one LF first, so each line break sends exactly one ENTER;
            // example: "a+b\r\nc" becomes "a{+}b{ENTER}c".
            foreach (var c in text.Replace("\r\n", "\n"))
            {
                if (c == '\n')
                {
                    builder.Append("{ENTER}");
                }
                else if ("+^%~(){}[]".Contains(c))
                {
                    builder.Append('{').Append(c).Append('}');
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}

/*
 * Makes a window fill the work area of its monitor when maximized, instead of covering the
 * taskbar. Once the window handle exists, a hook on the window's message procedure answers
 * WM_GETMINMAXINFO by writing the monitor's work-area size and offset into the system's
 * MINMAXINFO. The same handler sets the minimum tracking size from MinWidth and MinHeight,
 * converted to device pixels. A separate StateChanged handler sets the border to 0 when maximized
 * and to 2 otherwise.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Interop;

namespace Client.Controls.Behaviors
{
    public class FixMaxWindowSizeBehavior0 : Behavior<Window>
    {
        /// <summary>
        /// Window handle captured in SourceInitialized and passed to MonitorFromWindow.
        /// </summary>
        private nint hwndPtr;
        /// <summary>
        /// Source of the hook; it also supplies the DPI transform used to convert the minimum size.
        /// </summary>
        private HwndSource hwndSource;
        private Thickness borderThickness;

        /// <summary>
        /// WM_GETMINMAXINFO is the Win32 message that asks a window for its maximized size,
        /// maximized position and tracking limits; MONITOR_DEFAULTTONEAREST makes MonitorFromWindow
        /// fall back to the nearest monitor.
        /// </summary>
        public const int WM_GETMINMAXINFO = 0x0024;
        public const int MONITOR_DEFAULTTONEAREST = 0x00000002;

        [DllImport("user32.dll", EntryPoint = "MonitorFromWindow")]
        public static extern nint MonitorFromWindow(nint hwnd, int dwFlags);

        [DllImport("user32.dll", EntryPoint = "GetMonitorInfo")]
        public static extern bool GetMonitorInfo(nint hmonitor, ref MONITORINFOEX monitorInfo);

        protected override void OnAttached()
        {
            borderThickness = AssociatedObject.BorderThickness;
            // The hook is installed on SourceInitialized because the window has no handle before
            // that event.
            AssociatedObject.SourceInitialized += AssociatedObjectOnSourceInitialized;
            AssociatedObject.StateChanged += AssociatedObjectOnStateChanged;
        }

        private void AssociatedObjectOnStateChanged(object sender, EventArgs eventArgs)
        {
            // The border is 0 when maximized and 2 in every other state, whatever value was
            // captured at attach.
            if (AssociatedObject.WindowState == WindowState.Maximized)
            {
                AssociatedObject.BorderThickness = new Thickness(0);
            }
            else
            {
                AssociatedObject.BorderThickness = new Thickness(2);
            }
        }

        private void AssociatedObjectOnSourceInitialized(object sender, EventArgs eventArgs)
        {
            hwndPtr = new WindowInteropHelper(AssociatedObject).Handle;
            hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(AssociatedObject).Handle);
            // Without an HwndSource the hook cannot be added, so attaching fails with an
            // exception.
            if (hwndSource == null)
            {
                throw new Exception("获取HwndSource失败");
            }

            hwndSource.AddHook(WndProc);
        }

        private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            switch (msg)
            {
                // Marking the message handled and returning zero stops further processing, so the
                // system uses the values written into MINMAXINFO.
                case WM_GETMINMAXINFO:
                    ResetWindowMaxSize(hwnd, wParam, lParam);
                    handled = true;
                    break;
            }

            return IntPtr.Zero;
        }

        private void ResetWindowMaxSize(nint hwnd, nint wParam, nint lParam)
        {
            unsafe
            {
                // lParam points to the system's MINMAXINFO; writes through this pointer change the
                // values that Windows reads after the handler returns.
                var minMaxInfo = (MINMAXINFO*)lParam;//获取最大化数据

                
                nint monitor = MonitorFromWindow(hwndPtr, MONITOR_DEFAULTTONEAREST);//获取显示器

                var monitorInfo = new MONITORINFOEX();//获取显示器信息
                // GetMonitorInfo requires cbSize to be set to the structure's size before the
                // call.
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                GetMonitorInfo(monitor, ref monitorInfo);

                var transformToDevice = hwndSource.CompositionTarget.TransformToDevice;

                //工作区大小
                var workingArea = monitorInfo.rcWork;
                // rcWork is already in device pixels, so it needs no DPI conversion. Example: a
                // 1920x1080 monitor with a 40-pixel taskbar at the bottom gives a maximized size
                // of 1920x1040.
                var maxSize = new Point(workingArea.Right - workingArea.Left, workingArea.Bottom - workingArea.Top);
                // MinWidth and MinHeight are in device-independent units and are scaled to pixels;
                // at 150% scaling, a MinWidth of 400 becomes 600.
                var minSize = transformToDevice.Transform(new Point(AssociatedObject.MinWidth, AssociatedObject.MinHeight));

                //重新设置最大化窗口宽高和位置
                minMaxInfo->ptMaxSize.x = (int)maxSize.X;
                minMaxInfo->ptMaxSize.y = (int)maxSize.Y;
                // The maximized position is relative to the monitor's own top-left corner. A
                // taskbar at the top that is 40 pixels high puts the window at (0, 40).
                // ptMaxTrackSize is left unchanged.
                minMaxInfo->ptMaxPosition.x = workingArea.Left - monitorInfo.rcMonitor.Left;
                minMaxInfo->ptMaxPosition.y = workingArea.Top - monitorInfo.rcMonitor.Top;

                //进行最小化窗口宽高设置
                minMaxInfo->ptMinTrackSize.x = (int)minSize.X;
                minMaxInfo->ptMinTrackSize.y = (int)minSize.Y;
            }
        }

        protected override void OnDetaching()
        {
            // The hook exists only if SourceInitialized ran, so removal is guarded.
            if (hwndSource != null)
            {
                hwndSource.RemoveHook(WndProc);
            }
            AssociatedObject.StateChanged -= AssociatedObjectOnStateChanged;
            AssociatedObject.SourceInitialized -= AssociatedObjectOnSourceInitialized;
        }

        /// <summary>
        /// Matches the Win32 POINT layout: two 32-bit integers in order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            /// <summary>
            /// x坐标点
            /// </summary>
            public int x;

            /// <summary>
            /// y坐标点
            /// </summary>
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// WM_GETMINMAXINFO 系统消息的回传数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            /// <summary>
            /// 表示的保留字，请勿使用。
            /// </summary>
            public POINT ptReserved;

            /// <summary>
            /// 窗口最大化后宽高
            /// </summary>
            public POINT ptMaxSize;

            /// <summary>
            /// 窗口最大化后位置
            /// </summary>
            public POINT ptMaxPosition;

            /// <summary>
            /// 限制窗口通过拖动标题条所能达到的最小尺寸。
            /// </summary>
            public POINT ptMinTrackSize;

            /// <summary>
            /// 限制窗口尺寸通过拖动所能达到的最大尺寸。
            /// </summary>
            public POINT ptMaxTrackSize;
        }

        /// <summary>
        /// Sequential layout matching the Win32 extended monitor info; szDevice is a fixed
        /// 32-character buffer for the device name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MONITORINFOEX
        {
            /// <summary>
            /// 结构的尺寸
            /// </summary>
            public int cbSize;

            /// <summary>
            /// 显示设备的屏幕坐标
            /// </summary>
            public RECT rcMonitor;

            /// <summary>
            /// 显示设备上桌面的可工作区域的屏幕坐标
            /// </summary>
            public RECT rcWork;

            /// <summary>
            /// 标识
            /// </summary>
            public int dwFlags;

            /// <summary>
            /// 表示显示设备的设备名缓冲区
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice;
        }

        /// <summary>
        /// Win32 RECT in screen pixel coordinates; Right and Bottom are edges, so a width is Right
        /// minus Left.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}

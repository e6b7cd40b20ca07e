/*
 * While its owning window is maximized, sizes an element to the primary work area and aligns it
 * away from the taskbar; in other states, it returns the element to automatic size. Setup waits
 * for the owner window's Loaded event. If no window is found at attach, it waits for the element's
 * Loaded, which then runs the same setup directly. After setup, every window state change repeats
 * the sizing.
 */
using Client.Common.Base;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors
{
    public class FixOwnerMaxWindowSizeBehavior2 : Behavior<FrameworkElement>
    {
        private Window ownerWindow;
        private System.Drawing.Size TaskbarSize;

        protected override void OnAttached()
        {
            base.OnAttached();
            TaskBarLocation taskbarLocation = TaskBarHelper.GetTaskBarLocation();
            ownerWindow = Window.GetWindow(AssociatedObject);//获取当前窗体
            if (ownerWindow == null)
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
                return;
            }
            // The first sizing and the StateChanged subscription happen in OwnerWindow_Loaded
            // rather than here.
            ownerWindow.Loaded += OwnerWindow_Loaded;//注册窗体加载完成时事件(后续处理解决时机问题需要再次触发OwnerWindow_StateChanged事件)
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            ownerWindow = Window.GetWindow(AssociatedObject);
            if (ownerWindow != null)
            {
                // Once the element has loaded and its window is known, setup runs directly instead
                // of waiting for the window's Loaded event.
                OwnerWindow_Loaded(null, null);
            }
        }

        private void OwnerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //设置初始状态下窗体的height和width
            OwnerWindow_StateChanged(null, null);
            //注册状态改变事件
            ownerWindow.StateChanged += OwnerWindow_StateChanged;
        }

        private void OwnerWindow_StateChanged(object sender, EventArgs e)
        {
            TaskBarLocation taskbarLocation = TaskBarHelper.GetTaskBarLocation();
            TaskbarSize = TaskBarHelper.getCurTaskbarSize();

            //系统工作区域在左上角为0,0下方以及右方的工作区域
            System.Drawing.Rectangle bounds2 = Screen.GetWorkingArea(new System.Drawing.Point());//屏幕可用的工作区大小（就是table隐藏和出现的时候的区域大小）
            // SystemParameters.WorkArea is the primary monitor's work area in device-independent
            // units, excluding the taskbar.
            double workAreaHeight = SystemParameters.WorkArea.Height;//除去工具条之后的屏幕可用高度 = 当前屏幕的分辨率高度 - 工具条的高度
            double workAreaWidth = SystemParameters.WorkArea.Width;
            double dd2 = Screen.PrimaryScreen.Bounds.Height;//整屏幕高度
            double ww2 = Screen.PrimaryScreen.Bounds.Width;

            // Alignment is set in every state, but only the size below depends on whether the
            // window is maximized.
            SetVHStretch(taskbarLocation);

            if (ownerWindow.WindowState == WindowState.Maximized)//如果是最大化
            {
                // Example: a 1920x1080 primary screen with a 40-unit taskbar below gives a
                // 1920x1040 element aligned to the top.
                AssociatedObject.Height = workAreaHeight;
                AssociatedObject.Width = workAreaWidth;
            }
            else
            {
                // NaN restores automatic sizing for Width and Height.
                AssociatedObject.Height = double.NaN;
                AssociatedObject.Width = double.NaN;
            }
        }

        /// <summary>
        /// 设置背景占位时的Alignment
        /// </summary>
        /// <param name="TaskBarLocation"></param>
        private void SetVHStretch(TaskBarLocation TaskBarLocation)
        {
            // Only the axis facing the taskbar is changed, and the element is pinned to the
            // opposite side. Nothing resets an alignment set by an earlier call, so after the
            // taskbar moves, both axes can end up set.
            switch (TaskBarLocation)
            {
                case TaskBarLocation.Up:
                    AssociatedObject.VerticalAlignment = VerticalAlignment.Bottom;
                    break;

                case TaskBarLocation.Down:
                    AssociatedObject.VerticalAlignment = VerticalAlignment.Top;
                    break;

                case TaskBarLocation.Left:
                    AssociatedObject.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;

                case TaskBarLocation.Right:
                    AssociatedObject.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            // Both window handlers are removed only if a window was found; removing one that was
            // never added has no effect.
            if (ownerWindow != null)
            {
                ownerWindow.StateChanged -= OwnerWindow_StateChanged;
                ownerWindow.Loaded -= OwnerWindow_Loaded;
            }
        }
    }
}

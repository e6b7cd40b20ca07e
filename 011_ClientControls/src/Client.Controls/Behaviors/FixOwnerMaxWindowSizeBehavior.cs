/*
 * Keeps an element clear of the taskbar while its owning window is maximized, by adding a margin
 * on the side where TaskBarHelper reports the taskbar. If the element has no window yet at attach
 * time, the lookup is retried once on the element's Loaded. The margin is applied once when a
 * window is found, and again on every window state change. In any state other than maximized, the
 * margin is 0.
 */
using Client.Common.Base;
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors
{
    public class FixOwnerMaxWindowSizeBehavior : Behavior<FrameworkElement>
    {
        private Window ownerWindow;
        private System.Drawing.Size TaskbarSize;

        protected override void OnAttached()
        {
            base.OnAttached();
            TaskBarLocation taskbarLocation = TaskBarHelper.GetTaskBarLocation();
            ownerWindow = Window.GetWindow(AssociatedObject);//获取当前窗体（用来监听状态改变）
            // The element may not be in a window's tree yet, so the lookup moves to Loaded.
            if (ownerWindow == null)
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
                return;
            }
            //设置初始状态下窗体的margin
            OwnerWindow_StateChanged(null, null);
            //注册状态改变事件
            ownerWindow.StateChanged += OwnerWindow_StateChanged;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // A one-shot handler: it detaches itself, and if the window is still missing the
            // behavior does nothing further.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            ownerWindow = Window.GetWindow(AssociatedObject);
            if (ownerWindow == null)
            {
                return;
            }
            OwnerWindow_StateChanged(null, null);
            ownerWindow.StateChanged += OwnerWindow_StateChanged;
        }

        private void OwnerWindow_StateChanged(object sender, EventArgs e)
        {
            TaskBarLocation taskbarLocation = TaskBarHelper.GetTaskBarLocation();
            TaskbarSize = TaskBarHelper.getCurTaskbarSize();
            // Example: with the taskbar below and a size height of 40, a maximized window gives
            // the element a bottom margin of 40. The top and bottom cases use the taskbar's
            // Height, while the left and right cases use its Width.
            if (taskbarLocation == TaskBarLocation.Down)//如果任务栏在下方
            {
                if (ownerWindow.WindowState == WindowState.Maximized)//如果是最大化
                {
                    AssociatedObject.Margin = new Thickness(0, 0, 0, TaskbarSize.Height);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
            else if (taskbarLocation == TaskBarLocation.Up)//如果任务栏在上方
            {
                if (ownerWindow.WindowState == WindowState.Maximized)//如果是最大化
                {
                    AssociatedObject.Margin = new Thickness(0, TaskbarSize.Height, 0, 0);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
            else if (taskbarLocation == TaskBarLocation.Left)//如果任务栏在左
            {
                if (ownerWindow.WindowState == WindowState.Maximized)//如果是最大化
                {
                    AssociatedObject.Margin = new Thickness(TaskbarSize.Width, 0, 0, 0);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
            else//任务栏在右
            {
                // This branch handles Right and also any location value not matched above.
                if (ownerWindow.WindowState == WindowState.Maximized)//如果是最大化
                {
                    AssociatedObject.Margin = new Thickness(0, 0, TaskbarSize.Width, 0);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            // The window handler is removed only if a window was ever found.
            if (ownerWindow != null)
            {
                ownerWindow.StateChanged -= OwnerWindow_StateChanged;
            }
        }
    }
}

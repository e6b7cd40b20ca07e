/*
 * Keeps the attached element clear of the taskbar while its owner window is maximized. It gives
 * the element a margin on the taskbar's side equal to the taskbar's size, and a zero margin
 * otherwise. The owner window is found on attach, or on the element's first Loaded if it is not
 * yet in a window. From then on the margin is recomputed once immediately and again on every
 * StateChanged of that window.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Interactivity;
using Client.Common.Base;

namespace Client.Controls.Behaviors {
    public class FixOwnerMaxWindowSizeBehavior3 :Behavior<FrameworkElement> {
        /// <summary>
        /// Window that holds AssociatedObject; it stays null until the element is in a window tree,
        /// and OnDetaching removes the StateChanged handler from it.
        /// </summary>
        private Window ownerWindow;
        private System.Drawing.Size TaskbarSize;

        protected override void OnAttached() {
            base.OnAttached();
            var location= TaskBarHelper.GetTaskBarLocation();
            ownerWindow = Window.GetWindow(AssociatedObject);
            // GetWindow yields null before the element is part of a window, so finding the window
            // waits until Loaded.
            if (ownerWindow == null) {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
                return;
            }
            // Called with null arguments to apply the margin for the window's current state; the
            // handler never reads sender or args.
            OwnerWindow_StateChanged(null, null);
            ownerWindow.StateChanged += OwnerWindow_StateChanged;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
            // Removed first so a later Loaded cannot attach a second StateChanged handler.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            ownerWindow = Window.GetWindow(AssociatedObject);
            if (ownerWindow == null) {
                return;
            }
            OwnerWindow_StateChanged(null, null);
            ownerWindow.StateChanged += OwnerWindow_StateChanged;
        }

        private void OwnerWindow_StateChanged(object sender, EventArgs e) {
            // Location and size are read again on each call, so a moved or resized taskbar is
            // picked up at the next state change.
            var location = TaskBarHelper.GetTaskBarLocation();
            TaskbarSize = TaskBarHelper.getCurTaskbarSize();
            if (location == TaskBarLocation.Bottom) {
                if (ownerWindow.WindowState==WindowState.Maximized) {
                    AssociatedObject.Margin = new Thickness(0, 0, 0, TaskbarSize.Height);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
          
            }
            else if (location == TaskBarLocation.Top) {
                if (ownerWindow.WindowState == WindowState.Maximized) {
                    AssociatedObject.Margin = new Thickness(0,TaskbarSize.Height, 0, 0);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
            else if (location == TaskBarLocation.Left) {
                if (ownerWindow.WindowState == WindowState.Maximized) {
                    AssociatedObject.Margin = new Thickness(TaskbarSize.Width, 0, 0, 0);
                }
                else
                {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
                else
            {
                // This branch covers Right and any other location value, using the taskbar width
                // as a right margin.
                if (ownerWindow.WindowState == WindowState.Maximized) {
                    AssociatedObject.Margin = new Thickness(0, 0, TaskbarSize.Width, 0);
                }
                else {
                    AssociatedObject.Margin = new Thickness(0);
                }
            }
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            if (ownerWindow != null) {
                ownerWindow.StateChanged -= OwnerWindow_StateChanged;
            }
        }

    }
}

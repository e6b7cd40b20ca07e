/*
 * Extends Prism's PopupWindowAction to show interaction-request content in windows built here. For
 * ICallBackNotification contexts it first sets a data context from the notification content or
 * from the hosted view. For ViewModelBase contexts it also runs LoadedCommand, and then it invokes
 * the notification's callback. Ensure and message views, and EnsureNotification contexts, go into
 * a new borderless, topmost window owned by the main window, which is modal when IsModal is set.
 * When WindowContent is itself a Window, its first inner grid is moved into a new window and put
 * back on close. Any other content uses the base behaviour.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Prism.Interactivity;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.Triggers
{
    public class PopWindowTrigger : PopupWindowAction
    {
        /// <summary>
        /// The value ends up as the created window's Name, not its Title.
        /// </summary>
        public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(PopWindowTrigger),
            new PropertyMetadata(null));

        public string WindowTitle
        {
            get { return (string)GetValue(WindowTitleProperty); }
            set { SetValue(WindowTitleProperty, value); }
        }

        /// <summary>
        /// Static, so it is shared by every instance. Each ensure or message popup whose data
        /// context comes from the notification content adds that content here, and this class never
        /// removes entries.
        /// </summary>
        public static List<object> Objs = new List<object>();
        protected override void Invoke(object parameter)
        {
            var arg = parameter as InteractionRequestedEventArgs;
            // Records whether a data context was already set, so the popup branch below does not
            // overwrite it.
            bool IsBinding = false;
            if (arg.Context is ICallBackNotification)
            {
                if (arg.Context.Content != null)
                {
                    WindowContent.DataContext = arg.Context.Content;
                    IsBinding = true;
                }

                // When the content is a ContentControl hosting an element, the control takes that
                // element's data context, replacing the one just taken from the notification.
                ContentControl v = WindowContent as ContentControl;
                if (v != null && v.Content != null)
                {
                    v.DataContext = (v.Content as FrameworkElement).DataContext;
                }
                // LoadedCommand runs here, before any window exists, and counts as a binding for
                // the check below.
                if (WindowContent.DataContext is ViewModelBase)
                {
                    (WindowContent.DataContext as ViewModelBase).LoadedCommand.Execute(null);
                    IsBinding = true;
                }

                (arg.Context as ICallBackNotification).Action?.Invoke();
            }
            //自定义事件
            if (WindowContent is Controls.EnsureView || WindowContent is Controls.MessageView || arg.Context is EnsureNotification)
            {
                // The notification content becomes the data context only when the callback branch
                // did not bind already.
                if (arg.Context.Content != null && !IsBinding)
                {
                    WindowContent.DataContext = arg.Context.Content;
                    Objs.Add(WindowContent.DataContext);
                }
                var style = WindowStyle;
                Window window = new Window()
                {
                    Name = WindowTitle
                };
                // Ownership by the main window keeps the popup above it. The Closed handler clears
                // Content so that the shared WindowContent can be hosted by a later window.
                window.Owner = System.Windows.Application.Current.MainWindow;
                window.DataContext = WindowContent.DataContext;
                window.Content = WindowContent;
                window.Closed += (sender, e) =>
                {
                    window.Content = null;
                };
                window.WindowStyle = System.Windows.WindowStyle.None;
                window.Style = style;
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                window.Topmost = true;
                // A Loaded handler is added on every invocation, so after repeated popups the same
                // content carries several handlers.
                WindowContent.Loaded += (sender, e) =>
                {
                    window.Activate();
                };
                window.Activate();
                // ShowDialog blocks until the window closes; Show returns at once.
                if (IsModal)
                {
                    window.ShowDialog();
                }
                else
                {
                    window.Show();
                }
            }
            else
            {
                // A Window cannot be hosted inside another window, so its root Grid's first child
                // Grid is detached and becomes the content of a new borderless window.
                if (WindowContent is Window)
                {
                    var window = WindowContent as Window;
                    var style = window.Style;

                    Window newwindow = new Window()
                    {
                        Name = WindowTitle
                    };
                    newwindow.WindowStyle = System.Windows.WindowStyle.None;

                    //先去掉原来的救予
                    var newgrid = (((window.Content as Grid).Children[0] as Grid));
                    (window.Content as Grid).Children.Remove((window.Content as Grid).Children[0]);

                    newwindow.Content = newgrid;
                    // On close the grid is released from the new window and reinserted at index 0,
                    // which restores the original layout for the next invocation.
                    newwindow.Closed += (sender, e) =>
                    {
                        newwindow.Content = null;
                        (window.Content as Grid).Children.Insert(0, newgrid);
                    };
                    newwindow.Style = style;
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    newwindow.InvalidateVisual();
                    newwindow.Show();
                    newwindow.Activate();
                    newwindow.ShowInTaskbar = false;
                }
                else
                {
                    base.Invoke(parameter);
                }
            }


        }
        /// <summary>
        /// Cancels the close and collapses the window instead, so the same instance can be shown
        /// again.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Visibility = Visibility.Collapsed;
            e.Cancel = true;
        }
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          
        }

        private void Window_Closed(object sender, EventArgs e)
        {
           
        }

        public static readonly DependencyProperty CurrentWindowProperty = DependencyProperty.Register("CurrentWindow", typeof(Window), typeof(PopWindowTrigger), new PropertyMetadata(null));
        public Window CurrentWindow
        {
            get { return (Window)GetValue(CurrentWindowProperty); }
            set { SetValue(CurrentWindowProperty, value); }
        }

        /// <summary>
        /// Defaults to WindowMode.All.
        /// </summary>
        public static readonly DependencyProperty WindowModeProperty = DependencyProperty.Register("WindowMode", typeof(WindowMode), typeof(PopWindowTrigger), new PropertyMetadata(Triggers.WindowMode.All, (a,b) => {
            if (b.NewValue != null)
            {
                var oldValue = b.OldValue;
                
            }
        }));
        public WindowMode WindowMode
        {
            get { return (WindowMode)GetValue(WindowModeProperty); }
            set { SetValue(WindowModeProperty, value); }
        }
    }
}

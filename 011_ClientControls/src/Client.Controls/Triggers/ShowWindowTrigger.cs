/*
 * Shows WindowContent in a window when the trigger fires. A Window instance is reused: its close
 * becomes a collapse, so the next invocation only makes it visible again. Any other element is
 * wrapped in a new window using WindowStyle, and that wrapper releases the element on closing so
 * it can be hosted again.
 */
using Prism.Interactivity.InteractionRequest;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Controls.Triggers
{
    public class ShowWindowTrigger : TriggerAction<FrameworkElement>
    {
        public FrameworkElement WindowContent { get; set; }

        public Style WindowStyle { get; set; }

        protected override void Invoke(object parameter)
        {
            var arg = parameter as InteractionRequestedEventArgs;

            var window = WindowContent as Window;
            if (window != null)
            {
                var sstyle = window.Style;
                window.ShowInTaskbar = false;
                // A Closing handler is added on every invocation; the handler removes itself after
                // one close.
                window.Closing += Window_Closing;
                // A collapsed window was hidden earlier by Window_Closing, so setting it visible
                // reopens it.
                if (window.Visibility == Visibility.Collapsed)
                {
                    window.Visibility = Visibility.Visible;
                }
                else
                {

                    window.Show();

                }
                 
            }
            else
            {
                Window newwindow = new Window();
                newwindow.Content = WindowContent;
                newwindow.Style = WindowStyle;
                newwindow.Show();
                newwindow.Closing += NewWindow_Closing;
                newwindow.ShowInTaskbar = false;
            }


        }
        /// <summary>
        /// Centres the window in the primary screen's working area. For example, a 1920-wide area
        /// and an 800-wide window give Left = (1920 - 800) / 2 = 560. The handler then detaches
        /// itself so it runs only once.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = sender as Window;

            window.Left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - window.RenderSize.Width) / 2;
            window.Top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - window.RenderSize.Height) / 2;
            window.Loaded -= Window_Loaded;
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Visibility = Visibility.Collapsed;
            (sender as Window).Closing -= Window_Closing;
            e.Cancel = true;
        }
        /// <summary>
        /// Clearing Content frees the element's parent, so the next invocation can place it in a
        /// fresh window.
        /// </summary>
        private void NewWindow_Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Content = null;
        }
    }
}

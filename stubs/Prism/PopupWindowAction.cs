// Stand-in for Prism 6's PopupWindowAction and default popup window (Prism.Interactivity, Prism.Interactivity.DefaultPopupWindows).
using System;
using System.Windows;
using System.Windows.Interactivity;
using Prism.Interactivity.DefaultPopupWindows;
using Prism.Interactivity.InteractionRequest;

namespace Prism.Interactivity.DefaultPopupWindows
{
    public class DefaultWindow : Window
    {
    }
}

namespace Prism.Interactivity
{
    public class PopupWindowAction : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty WindowContentProperty =
            DependencyProperty.Register("WindowContent", typeof(FrameworkElement), typeof(PopupWindowAction), new PropertyMetadata(null));

        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(false));

        public static readonly DependencyProperty WindowStyleProperty =
            DependencyProperty.Register("WindowStyle", typeof(Style), typeof(PopupWindowAction), new PropertyMetadata(null));

        public FrameworkElement WindowContent
        {
            get { return (FrameworkElement)GetValue(WindowContentProperty); }
            set { SetValue(WindowContentProperty, value); }
        }

        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        public Style WindowStyle
        {
            get { return (Style)GetValue(WindowStyleProperty); }
            set { SetValue(WindowStyleProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null)
            {
                return;
            }
            var window = GetWindow(args.Context);
            EventHandler closed = null;
            closed = (sender, e) =>
            {
                window.Closed -= closed;
                window.Content = null;
                args.Callback?.Invoke();
            };
            window.Closed += closed;
            if (IsModal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }

        protected virtual Window GetWindow(INotification notification)
        {
            var window = new DefaultWindow { Title = notification?.Title };
            if (WindowStyle != null)
            {
                window.Style = WindowStyle;
            }
            if (AssociatedObject != null && AssociatedObject.IsLoaded)
            {
                window.Owner = Window.GetWindow(AssociatedObject);
            }
            if (WindowContent != null)
            {
                window.DataContext = notification;
                window.Content = WindowContent;
                PrepareContentForWindow(notification, window);
            }
            else
            {
                // With no WindowContent this stub shows the notification's Content in a plain
                // DefaultWindow, unlike Prism, which builds a DefaultConfirmationWindow for an
                // IConfirmation and a DefaultNotificationWindow for any other notification.
                window.Content = notification?.Content;
                window.SizeToContent = SizeToContent.WidthAndHeight;
            }
            return window;
        }

        protected virtual void PrepareContentForWindow(INotification notification, Window wrapperWindow)
        {
            Action finish = wrapperWindow.Close;
            if (WindowContent is IInteractionRequestAware contentAware)
            {
                contentAware.Notification = notification;
                contentAware.FinishInteraction = finish;
            }
            if (WindowContent.DataContext is IInteractionRequestAware contextAware)
            {
                contextAware.Notification = notification;
                contextAware.FinishInteraction = finish;
            }
        }
    }
}

/*
 * Corner notification that listens for ShowOrHideSmallNotify while loaded. It shows the message
 * text for a shown NotifyData and collapses for anything else. Its close button publishes false on
 * the same message.
 */
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 右下角的小通知（SmallNotifyRegion）
    /// </summary>
    public partial class NotifyCornerView : UserControl
    {
        private ViewModelBase ModelBase { get; set; } = new ViewModelBase();

        public NotifyCornerView()
        {
            InitializeComponent();
            // The handler may run off the UI thread, so the update is marshalled with
            // Dispatcher.Invoke.
            Loaded += (sender, e) => ModelBase.MessageReceive("ShowOrHideSmallNotify", Arg => Dispatcher.Invoke(() => ShowNotify(Arg as NotifyData)));
            Unloaded += (sender, e) => ModelBase.UnLoadedAction();
        }

        private void ShowNotify(NotifyData data)
        {
            message.Text = data?.Message;
            Visibility = data != null && data.IsShow ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // Every listener receives this false, and both this view and Login treat it as hide.
            MessageBase.NotifyObject("ShowOrHideSmallNotify", false);
        }
    }
}

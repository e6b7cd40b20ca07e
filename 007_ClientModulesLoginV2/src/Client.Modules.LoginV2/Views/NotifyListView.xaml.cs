/*
 * Keeps a history of shown notifications: while loaded, it listens for ShowOrHideSmallNotify and
 * inserts each shown NotifyData at index 0, so the newest comes first.
 */
using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.Controls.Base;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 通知列表（BigNotifyRegion）：显示过的通知，新的在前
    /// </summary>
    public partial class NotifyListView : UserControl
    {
        private ViewModelBase ModelBase { get; set; } = new ViewModelBase();

        private readonly ObservableCollection<SmallNotifyUIModel> Notifies = new ObservableCollection<SmallNotifyUIModel>();

        public NotifyListView()
        {
            InitializeComponent();
            list.ItemsSource = Notifies;
            Loaded += (sender, e) => ModelBase.MessageReceive("ShowOrHideSmallNotify", Arg =>
            {
                // Hide messages, including the false sent by the corner close button, add nothing.
                if (Arg is NotifyData data && data.IsShow)
                {
                    Dispatcher.Invoke(() => Notifies.Insert(0, new SmallNotifyUIModel { Message = data.Message }));
                }
            });
            Unloaded += (sender, e) => ModelBase.UnLoadedAction();
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clears only this view's history; the corner notification is unaffected.
            Notifies.Clear();
        }
    }
}

/*
 * Code-behind for the message view's two buttons: OK runs Action and Cancel runs FalseAction, each
 * after clearing FalseActionWhenClose, and each then closes the hosting window. The window closes
 * even when the DataContext is not a MessageViewModel.
 */
using Client.Controls.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// MessageView.xaml 的交互逻辑
    /// </summary>
    public partial class MessageView : UserControl
    {
        public MessageView()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is MessageViewModel model)
            {
                model.FalseActionWhenClose = false;
                model.Action?.Invoke();
            }
            Window.GetWindow(this)?.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is MessageViewModel model)
            {
                model.FalseActionWhenClose = false;
                model.FalseAction?.Invoke();
            }
            Window.GetWindow(this)?.Close();
        }
    }
}

/*
 * Code-behind for the confirm view: OK passes the checkbox state to CheckedAction, then calls
 * FinishInteraction, then closes the hosting window, which closes even when the DataContext is not
 * an EnsureViewModel.
 */
using Client.Controls.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// EnsureView.xaml 的交互逻辑
    /// </summary>
    public partial class EnsureView : UserControl
    {
        public EnsureView()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is EnsureViewModel model)
            {
                model.CheckedAction?.Invoke(model.IsChecked);
                model.FinishInteraction?.Invoke();
            }
            Window.GetWindow(this)?.Close();
        }
    }
}

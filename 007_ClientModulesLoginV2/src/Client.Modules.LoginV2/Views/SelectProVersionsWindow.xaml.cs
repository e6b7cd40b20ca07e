/*
 * Shows the version picker modelessly and lets callers await its closing.
 */
using System.Threading.Tasks;
using System.Windows;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 专业版领域版本选择窗口（SelectProVersionViewModel）
    /// </summary>
    public partial class SelectProVersionsWindow : Window
    {
        public SelectProVersionsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示窗口，关闭后完成
        /// </summary>
        public Task ShowAsync()
        {
            // The task completes with true when the window closes by any means, OK or otherwise;
            // TrySetResult ignores a second completion.
            var closed = new TaskCompletionSource<bool>();
            Closed += (sender, e) => closed.TrySetResult(true);
            Show();
            return closed.Task;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

/*
 * Window code-behind that runs UnLoadedAction on a ViewModelBase DataContext when the window
 * closes; other DataContext types are ignored.
 */
using Client.Common.ViewModel;
using System.Windows;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 本地翻译记录窗口（LocalEventsViewModel）
    /// </summary>
    public partial class LocalEventsView : Window
    {
        public LocalEventsView()
        {
            InitializeComponent();
            Closed += (sender, e) => (DataContext as ViewModelBase)?.UnLoadedAction();
        }
    }
}

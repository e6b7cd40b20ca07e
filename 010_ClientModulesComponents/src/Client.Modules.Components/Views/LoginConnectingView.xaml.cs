/*
 * Grid-based view whose code only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// LoginConnectingView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginConnectingView : Grid
    {
        public LoginConnectingView()
        {
            this.InitializeComponent();
        }
    }
}

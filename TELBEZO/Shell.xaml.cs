/*
 * Main window whose content is defined in XAML and loaded by InitializeComponent.
 */
using System.Windows;

namespace TELBEZO
{
    /// <summary>
    /// 主窗口：内容为登录区（Border），通知区在窗口模板中
    /// </summary>
    public partial class Shell : Window
    {
        public Shell()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Password.xaml 的交互逻辑
    /// </summary>
    public partial class Password : UserControl
    {
        public Password()
        {
            InitializeComponent();
        }
    }
}

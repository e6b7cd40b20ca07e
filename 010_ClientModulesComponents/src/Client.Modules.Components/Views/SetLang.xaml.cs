using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SetLang.xaml 的交互逻辑
    /// </summary>
    public partial class SetLang : UserControl
    {
        public SetLang()
        {
            InitializeComponent();
        }
    }
}

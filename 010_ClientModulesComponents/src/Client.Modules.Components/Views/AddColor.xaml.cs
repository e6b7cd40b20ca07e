using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// AddColor.xaml 的交互逻辑
    /// </summary>
    public partial class AddColor : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML and must run before any named element is used.
        /// </summary>
        public AddColor()
        {
            InitializeComponent();
        }
    }
}

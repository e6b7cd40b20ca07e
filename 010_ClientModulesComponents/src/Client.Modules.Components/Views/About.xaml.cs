using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML and must run before any named element is used.
        /// </summary>
        public About()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// AddSentencePair.xaml 的交互逻辑
    /// </summary>
    public partial class AddSentencePair : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML and must run before any named element is used.
        /// </summary>
        public AddSentencePair()
        {
            InitializeComponent();
        }
    }
}

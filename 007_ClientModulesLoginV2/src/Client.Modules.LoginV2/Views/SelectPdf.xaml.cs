using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// PDF/图片翻译前选择转换类型与拆分页数（SelectPdfToTypeViewModel）
    /// </summary>
    public partial class SelectPdf : UserControl
    {
        /// <summary>
        /// This only loads the XAML; no DataContext is set here.
        /// </summary>
        public SelectPdf()
        {
            InitializeComponent();
        }
    }
}

/*
 * Text translation window that runs UnLoadedAction on a ViewModelBase DataContext when closed;
 * other DataContext types are ignored.
 */
using Client.Common.ViewModel;
using System.Windows;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 文本翻译窗口（TextTranslateViewViewModel）
    /// </summary>
    public partial class TextTranslateView : Window
    {
        public TextTranslateView()
        {
            InitializeComponent();
            Closed += (sender, e) => (DataContext as ViewModelBase)?.UnLoadedAction();
        }
    }
}

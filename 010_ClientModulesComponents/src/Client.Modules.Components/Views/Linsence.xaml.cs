/*
 * When the control loads, fills the rich text box with the license document for the cached
 * language; the button closes the hosting window.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Linsence.xaml 的交互逻辑
    /// </summary>
    public partial class Linsence : UserControl
    {
        public Linsence()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.Linsence_Loaded);
        }
        private void Linsence_Loaded(object sender, RoutedEventArgs e)
        {
            
            Uri source = null;
            // Only the exact value "zh-CN" picks the Chinese document; any other value, including
            // null, falls back to the English one.
            if (Client.Service.StaticService.CacheService.Current.SepicalLang == "zh-CN")
            {
                source = new Uri("/Client.Common;component/License/zh-CN.xaml", UriKind.RelativeOrAbsolute);
            }
            else
            {
                source = new Uri("/Client.Common;component/License/en-US.xaml", UriKind.RelativeOrAbsolute);
            }
            // The range spans the whole document, so Load replaces any existing content with the
            // XamlPackage stream read from the Client.Common assembly resource.
            TextRange textRange = new TextRange(this.rich.Document.ContentStart, this.rich.Document.ContentEnd);
            System.Windows.Resources.StreamResourceInfo resourceStream = Application.GetResourceStream(source);
            textRange.Load(resourceStream.Stream, DataFormats.XamlPackage);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        /// <summary>
        /// Starts the content host at the top of the loaded document.
        /// </summary>
        private void PART_ContentHost_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ScrollViewer).ScrollToTop();
        }
    }
}

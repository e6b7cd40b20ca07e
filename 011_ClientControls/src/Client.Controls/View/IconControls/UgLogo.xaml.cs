/*
 * Logo grid that shows its text element only while the client view process runs in debug mode.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
    /// <summary>
    /// UgLogo.xaml 的交互逻辑
    /// </summary>
    public partial class UgLogo : Grid {
        public UgLogo() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each load of the element, so visibility follows CacheService's state at that
        /// moment. Any process other than Client hides the element whatever IsDebug is.
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e) {
            var o = sender as FrameworkElement;
            if (CacheService.Current.ViewProcess == CurrentViewProcess.Client) {
                if (CacheService.Current.IsDebug)
                    o.Visibility = Visibility.Visible;
                else
                    o.Visibility = Visibility.Collapsed;
            }
            else
                o.Visibility = Visibility.Collapsed;    
        }
    }
}

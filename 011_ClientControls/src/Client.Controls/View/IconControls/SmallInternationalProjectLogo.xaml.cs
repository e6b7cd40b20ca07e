/*
 * Border icon whose Loaded handler shows the element that raised the event only when the cached
 * view process is ProjectHyperTopic and debug mode is on.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
namespace Client.Controls.View.IconControls {
    /// <summary>
    /// SmallInternationalProjectLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallInternationalProjectLogo : Border {
        public SmallInternationalProjectLogo() {
            this.InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e) {
            FrameworkElement grid = sender as FrameworkElement;
            // Both values are read from CacheService.Current on every Loaded, so the result
            // follows the cache at load time.
            if (CacheService.Current.ViewProcess != CurrentViewProcess.ProjectHyperTopic) {
                grid.Visibility = Visibility.Collapsed;
                return;
            } else {
                grid.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}

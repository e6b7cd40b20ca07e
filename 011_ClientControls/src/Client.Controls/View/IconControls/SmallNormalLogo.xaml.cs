/*
 * Border icon whose Loaded handler shows the element that raised the event only when the cached
 * view process is General and debug mode is on.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
namespace Client.Controls.View.IconControls {
    /// <summary>
    /// SmallNormalLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallNormalLogo : Border {
        public SmallNormalLogo() {
            this.InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e) {
            FrameworkElement grid = sender as FrameworkElement;
            if (CacheService.Current.ViewProcess != CurrentViewProcess.General) {
                // Example: any view process other than General collapses the element here,
                // whatever IsDebug holds.
                grid.Visibility = Visibility.Collapsed;
                return;
            } else {
                grid.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}

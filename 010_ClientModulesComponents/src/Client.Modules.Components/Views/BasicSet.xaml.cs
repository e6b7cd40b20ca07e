/*
 * Code-behind for a settings view whose Loaded handlers adjust controls from values in
 * CacheService.Current: two language radio buttons react to the special-language settings, and a
 * panel is hidden for one domain type.
 */
using Client.Modules.Components.Properties;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Core.Model;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 常规设置
    /// </summary>
    public partial class BasicSet : UserControl
    {
        public BasicSet()
        {
            InitializeComponent();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void RadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;  //语言
            // Hides the button only when IsSepicalLang is set and SepicalLang has text; otherwise
            // it keeps its XAML visibility.
            if (CacheService.Current.IsSepicalLang && !string.IsNullOrEmpty(CacheService.Current.SepicalLang))
            {
                radioButton.Visibility = Visibility.Collapsed;
            }
        }

        private void RadioButton_Loaded_1(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;  //语言
            if (CacheService.Current.IsSepicalLang && !string.IsNullOrEmpty(CacheService.Current.SepicalLang))
            {
                // Under the same condition this button is forced visible but disabled, so it shows
                // without being selectable.
                radioButton.Visibility = Visibility.Visible;
                radioButton.IsEnabled = false;
            }
        }

        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // DomainType is held as text, so it is compared with the enum member's name.
            if (CacheService.Current.DomainType == DomainType.内置域.ToString())
            {
                (sender as Panel).Visibility = Visibility.Collapsed;  //语言
            }
        }
    }
}

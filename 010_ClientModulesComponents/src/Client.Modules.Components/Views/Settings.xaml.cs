/*
 * Code-behind linking the opacity slider to the SettingsViewModel both ways: an
 * "UpdateSliderValue" message from the view model moves the slider, and each slider change runs
 * OpacityChangedCommand.
 */
using Client.Common.ViewModel;
using Client.Modules.Components.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Settings.xaml 的交互逻辑
    /// </summary>
    public partial class Settings : UserControl
    {
        public Settings()
        {
            DataContextChanged += Settings_DataContextChanged;
            InitializeComponent();
        }

        private void Settings_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is SettingsViewModel vm)
            {
                //透明度滑块
                MessageReceiver.MessageReceive(vm, "UpdateSliderValue", (Arg) =>
                {
                    // The argument is parsed with the current culture and divided by 10, so "7"
                    // gives 0.7; setting Value also raises ValueChanged, which runs
                    // OpacityChangedCommand again.
                    opacitySlider.Value = double.Parse(Arg.ToString()) / 10;
                });
            }
        }

        private void OpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            (DataContext as SettingsViewModel)?.OpacityChangedCommand.Execute(e.NewValue);
        }
    }
}

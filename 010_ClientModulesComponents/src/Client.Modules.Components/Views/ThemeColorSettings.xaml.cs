/*
 * Code-behind for the theme color dialog that decides whether colors are rolled back when the
 * window closes. Once loaded, it hooks the host window's Closing event; unless a save was
 * confirmed, closing runs the view model's reset-all-colors command. The cancel button resets and
 * closes. The save button requires a name and looks it up among the existing custom palette names.
 * It then asks for confirmation to add or replace, and on yes runs the add command, marks the save
 * confirmed and closes.
 */
using Client.Common.Base;
using Client.Modules.Components.ViewModels;
using Client.MapModels;
using Client.Service.StaticService;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ThemeColorSettings.xaml 的交互逻辑
    /// </summary>
    public partial class ThemeColorSettings : UserControl
    {
        public ThemeColorSettings()
        {
            InitializeComponent();
            this.Loaded += ThemeColorSettings_Loaded;
        }

        /// <summary>
        /// Set true only inside the save confirmations, before Close, so the Closing handler skips
        /// the reset.
        /// </summary>
        private bool isConfirm = false;
        private void ThemeColorSettings_Loaded(object sender, RoutedEventArgs e)
        {
            // The host window can only be found once the control is loaded into it, so the hook is
            // attached here rather than in the constructor.
            Window.GetWindow(this).Closing += ThemeColorSettings_Closing;
        }

        private void ThemeColorSettings_Closing(object sender, CancelEventArgs e)
        {
            if (isConfirm == false)
            {
                (this.DataContext as ThemeColorSettingsViewModel).ResetAllColorCommand.Execute(null);
            }
        }
        /// <summary>
        /// Close triggers the Closing handler, and with isConfirm false it runs the reset a second
        /// time.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ThemeColorSettingsViewModel).ResetAllColorCommand.Execute(null);
            isConfirm = false;
            Window.GetWindow(this).Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TB.Text))
            {
                MessageBase.Info("名称不能为空！");
                return;
            }
            var viewModel = (this.DataContext as ThemeColorSettingsViewModel);
            var LocalThemes = new ObservableCollection<StyleToColorVModel>(viewModel.LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType));
            // Takes the checked theme's color names whose Name equals the domain type or whose
            // index is above 5, then blocks on .Result for the matching custom names. For example,
            // with 8 names, indices 6 and 7 are kept along with any domain match.
            var result = new ObservableCollection<PaletteModelVModel>(viewModel.LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(), LocalThemes.FirstOrDefault(T => T.IsChecked).ColorNames.Where(T0 => T0.Name == CacheService.Current.DomainType.ToString() || LocalThemes.FirstOrDefault(T=>T.IsChecked).ColorNames.IndexOf(T0) > 5).ToList()).Result);
            // True when the typed name is new. Both branches run the same add command; only the
            // prompt text differs.
            var noNeedAdd = !result.Any(T => T.Name == TB.Text);
            if (noNeedAdd)
            {
                MessageBase.Confirm($"确定保存 {TB.Text} 的主题颜色 ？", () =>
                {
                    (this.DataContext as ThemeColorSettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                    isConfirm = true;
                    Window.GetWindow(this).Close();
                }, () => { }, true);
                return;
            }
            MessageBase.Confirm("已经存在该主题颜色！确定替换吗？", () =>
            {
                (this.DataContext as ThemeColorSettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                isConfirm = true;
                Window.GetWindow(this).Close();
            }, () => { }, true);
        }
    }
}

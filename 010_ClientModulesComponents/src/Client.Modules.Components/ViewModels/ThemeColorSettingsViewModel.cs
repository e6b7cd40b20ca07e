/*
 * Reuses the settings view model; on load it runs InitData and then awaits GetThemeStyles.
 */
namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// 主题颜色设置：颜色的读取、重置和保存沿用设置页的逻辑
    /// </summary>
    public class ThemeColorSettingsViewModel : SettingsViewModel
    {
        public override async void LoadedAction()
        {
            InitData();
            await GetThemeStyles();
        }
    }
}

/*
 * Code-behind for a menu control that exposes two methods to pause and restart the RunWater
 * storyboard in its resources.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Expression.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using Microsoft.Expression.Controls;
using Client.EntityModels.Enums;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// MainMenuWater.xaml 的交互逻辑
    /// </summary>
    public partial class MainMenuWater : UserControl
    {
        public MainMenuWater()
        {
            InitializeComponent();
        }

        public void HandleMenuOver()
        {
            (this.Resources["RunWater"] as Storyboard).Pause();
        }
        /// <summary>
        /// Calls Begin, not Resume, so the animation restarts from its start instead of continuing
        /// where it paused.
        /// </summary>
        public void HandleMenuLeave()
        {
            (this.Resources["RunWater"] as Storyboard).Begin();
        }
    }
}

/*
 * Starts the login-side bubble animations from storyboards in the control's resources, picking the
 * set by country region, and for Korea swaps the visible panel to the Korean one. Init must be
 * called by the owner; loading alone starts nothing.
 */
using Client.Basic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 登录右边的动画(气泡)
    /// </summary>
    public partial class LoginBubbles : UserControl
    {
        public LoginBubbles()
        {
            InitializeComponent();
            this.Loaded += LoginBubbles_Loaded;
        }

        private void LoginBubbles_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public void Init()
        {
            // China gets four storyboards started together; every other region, Korea included,
            // gets only SandGlass.
            if (CountryBase.CountryRegion == CountryRegion.China)
            {
                (this.Resources["Wave"] as Storyboard).Begin();
                (this.Resources["OuterDots"] as Storyboard).Begin();
                (this.Resources["InnerDots"] as Storyboard).Begin();
                (this.Resources["TextDots"] as Storyboard).Begin();
            }
            else
            {
                (this.Resources["SandGlass"] as Storyboard).Begin();
            }
        }
        private void KRLogin_Loaded(object sender, RoutedEventArgs e)
        {
            /*为韩国加一个新的动画*/
            if (CountryBase.CountryRegion == CountryRegion.Korea)
            {
                // KRLogin is shown and CNLogin collapsed only for Korea; other regions leave both
                // as they are.
                this.KRLogin.Visibility = Visibility.Visible;
                CNLogin.Visibility = Visibility.Collapsed;
            }
        }
    }
}

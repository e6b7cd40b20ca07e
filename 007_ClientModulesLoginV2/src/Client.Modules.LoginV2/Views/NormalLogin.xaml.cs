/*
 * Code-behind for a login view whose IsStart dependency property starts or pauses the Storyboard2
 * resource. The same flag is forwarded to the RollEarth element. Unloading the control stops the
 * storyboard.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// NormalLogin.xaml 的交互逻辑
    /// </summary>
    public partial class NormalLogin : UserControl
    {
        public NormalLogin()
        {
            InitializeComponent();
            // Stopping on Unloaded ends the storyboard when the view leaves the visual tree; a
            // pause from IsStart would only hold it.
            this.Unloaded += NormalLogin_Unloaded;
        }

        private void NormalLogin_Unloaded(object sender, RoutedEventArgs e)
        {
            (this.Resources["Storyboard2"] as System.Windows.Media.Animation.Storyboard).Stop();
        }

        /// <summary>
        /// With the default false, no callback runs until IsStart is first set to true. True calls
        /// Begin, which starts Storyboard2 from its beginning. False calls Pause, so a later true
        /// restarts the animation rather than resuming it.
        /// </summary>
        public static readonly DependencyProperty IsStartProperty = DependencyProperty.Register("IsStart", typeof(bool), typeof(NormalLogin),
            new PropertyMetadata(false, (S, E) =>
            {
                NormalLogin control = S as NormalLogin;
                if (control != null)
                {
                    if (E.NewValue is bool)
                    {
                        var start = (bool)E.NewValue;
                        if (start)
                        {
                            (control.Resources["Storyboard2"] as System.Windows.Media.Animation.Storyboard).Begin();
                            control.RollEarth.IsStart = start;
                        }
                        else
                        {
                            (control.Resources["Storyboard2"] as System.Windows.Media.Animation.Storyboard).Pause();
                            control.RollEarth.IsStart = start;
                        }
                    }
                }
            }));
        public bool IsStart
        {
            get
            {
                return (bool)this.GetValue(IsStartProperty);
            }
            set
            {
                this.SetValue(IsStartProperty, value);
            }
        }
    }
}

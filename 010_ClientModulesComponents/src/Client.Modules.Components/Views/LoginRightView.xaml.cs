/*
 * Code-behind for the login panel. Its buttons minimize the window or exit the process, and
 * password text is selected on focus. After loading, the caret goes to the end of the user name.
 * The chosen history entry is copied into the user name box, and a menu is shown only for the
 * "Pro" domain type. The user name TextBox is captured in UserName_Loaded and reused by the combo
 * box handler.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// LoginRightView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginRightView : Grid
    {
        Common.ViewModel.ViewModelBase Base = new Common.ViewModel.ViewModelBase();
        public LoginRightView()
        {
            this.InitializeComponent();
            this.Loaded += LoginRightView_Loaded;
            this.Unloaded += LoginRightView_Unloaded;

        }
        private void LoginRightView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Lets the shared view model base run its cleanup when the panel leaves the visual
            // tree.
            Base.UnLoadedAction();
        }
        private void LoginRightView_Loaded(object sender, RoutedEventArgs e)
        {


        }

        private void LoginRightView_Loaded1(object sender, RoutedEventArgs e)
        {

        }

        private void UserName_LostFocus(object sender, RoutedEventArgs e)
        {

        }
        private void button_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).WindowState = System.Windows.WindowState.Minimized;
        }
        private void pass_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }
        private TextBox tbUser;
        private void UserName_Loaded(object sender, RoutedEventArgs e)
        {
            tbUser = sender as TextBox;
            // Focus is deferred through PrismAsyncHelper.DelayAction with 0.5, then queued at
            // Loaded dispatcher priority so it runs on the UI thread after layout; the caret is
            // placed after the last character.
            PrismAsyncHelper.DelayAction(new Action(() =>
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
                {
                    System.Windows.Input.Keyboard.Focus(tbUser);
                    tbUser.Focus();
                    tbUser.SelectionStart = tbUser.Text.Length;
                }));
            }), 0.5);
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void PB1_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void UserName_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with the current Environment.ExitCode rather than closing
            // only this window.
            System.Environment.Exit(Environment.ExitCode);
        }

        private void Lgincb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            // A null selection, such as after the selection is cleared, is ignored; otherwise both
            // the combo text and the user name box take the entry's Info, which needs tbUser to
            // have been set by UserName_Loaded first.
            if (cb.SelectedItem != null)
            {
                cb.Text = tbUser.Text = (cb.SelectedItem as LocalEventModel).Info;
            }
        }
        #region 隐藏登录页面的试用企业版
        private void Menu_Loaded(object sender, RoutedEventArgs e)
        {
            // Only "Pro" makes the menu visible; for any other domain type the visibility set in
            // XAML is left unchanged.
            if (StaticService.CacheService.Current.DomainType=="Pro")
            {
                (sender as FrameworkElement).Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}

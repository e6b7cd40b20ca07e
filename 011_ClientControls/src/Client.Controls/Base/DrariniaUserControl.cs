/*
 * A UserControl base that runs its ViewModelBase's LoadedCommand the first time it loads and ties
 * cleanup of that view model to the host window closing. Loading is guarded by the view model's
 * IsLoadedReady flag, so the command, the Closing subscription and the async style are applied
 * once per view model even if Loaded fires again. On closing, a translating view model makes the
 * user confirm; otherwise its RelayCommand and ObservableCollection properties are set to null and
 * its subscription tokens are disposed.
 */
using Client.Common.ViewModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.Base
{
    public class DrariniaUserControl : UserControl
    {
        public DrariniaUserControl()
        {
            this.Loaded += DrariniaUserControl_Loaded;

        }
        /// <summary>
        /// 关闭资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DrariniaUserControl_Closing(object sender, CancelEventArgs e)
        {

            // The confirmation branch applies only when the host window has the same type as the
            // main window; other windows go to the else-if branch, which cleans up only when no
            // translation is running.
            if (this.DataContext is ViewModelBase && Window.GetWindow(this).GetType() == Application.Current.MainWindow.GetType())
            {
                if ((this.DataContext as ViewModelBase).IsTranslating)
                {
                    // Confirm receives a continue action and a cancel action; the continue action
                    // disposes the tokens and sends a DisposeNotify message.
                    Common.Base.MessageBase.Confirm("有文件正在翻译 ！确认退出？", new Action(() =>
                    {
                        e.Cancel = false;

                        ViewModelBase Dt = this.DataContext as ViewModelBase;
                        Dt.SubscriptionTokens.ForEach(Token => Token.Dispose());

                        Common.Base.MessageBase.Notify("DisposeNotify", "");
                    }), new Action(() => { e.Cancel = true; }), true);
                }
                else
                {
                    ViewModelBase Dt = this.DataContext as ViewModelBase;
                    var properties = Dt.GetType().GetProperties();
                    // Properties are found by reflection: those declared exactly as RelayCommand,
                    // plus those whose type name contains ObservableCollection (so generic
                    // ObservableCollection`1 matches), are set to null.
                    var comLists = properties.ToList().FindAll(T => T.PropertyType == typeof(RelayCommand));
                    comLists.ForEach(T => T.SetValue(Dt, null));

                    var ObservableCollectionLists = properties.ToList().FindAll(T => T.PropertyType.Name.Contains("ObservableCollection"));
                    ObservableCollectionLists.ForEach(T => T.SetValue(Dt, null));

                    Dt.SubscriptionTokens.ForEach(Token => Token.Dispose());

                    Dt = null;

                }
            }
            else if (!(this.DataContext as ViewModelBase).IsTranslating)
            {
                ViewModelBase Dt = this.DataContext as ViewModelBase;
                var properties = Dt.GetType().GetProperties();
                var comLists = properties.ToList().FindAll(T => T.PropertyType == typeof(RelayCommand));
                comLists.ForEach(T => T.SetValue(Dt, null));

                var ObservableCollectionLists = properties.ToList().FindAll(T => T.PropertyType.Name.Contains("ObservableCollection"));
                ObservableCollectionLists.ForEach(T => T.SetValue(Dt, null));

                Dt.SubscriptionTokens.ForEach(Token => Token.Dispose());

                Dt = null;

            }

            // Runs after the branches above and cancels the close whenever IsTranslating is still
            // true.
            if ((this.DataContext as ViewModelBase).IsTranslating)
            {
                e.Cancel = true;
            }

        }

        private void DrariniaUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ViewModelBase)
            {
                ViewModelBase Dt = this.DataContext as ViewModelBase;

                if (!Dt.IsLoadedReady)
                {
                    // Setting IsNotLoadedExcute to true suppresses only LoadedCommand; the Closing
                    // hook, the ready flag and the style are still applied.
                    if (IsNotLoadedExcute == false)
                    {
                        Dt.LoadedCommand.Execute(null);
                    }

                    // Window.GetWindow finds a window here because Loaded fires only once the
                    // control is in a window's tree.
                    Window.GetWindow(this).Closing += DrariniaUserControl_Closing;
                    Dt.IsLoadedReady = true;

                    //异步样式 
                    ResourceDictionary res = new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/Client.Controls;component/Themes/Theme.Style.xaml", UriKind.RelativeOrAbsolute)
                    };
                    // The dictionary is loaded from this assembly's Theme.Style.xaml on each first
                    // load; if the AsyncUserControlStyle key is missing, the indexer returns null
                    // and the control's style is cleared.
                    Style _Style = (Style)res["AsyncUserControlStyle"];
                    this.Style = _Style;
                }
            }
        }

        private void DrariniaUserControl_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        public bool IsNotLoadedExcute
        {
            get { return (bool)GetValue(IsNotLoadedExcuteExcuteProperty); }
            set { SetValue(IsNotLoadedExcuteExcuteProperty, value); }
        }
        public static readonly DependencyProperty IsNotLoadedExcuteExcuteProperty =
        DependencyProperty.Register("IsNotLoadedExcute", typeof(bool), typeof(DrariniaUserControl), new PropertyMetadata(false));


    }
}

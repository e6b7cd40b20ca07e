/*
 * Code-behind for a borderless window that holds the memory and file views. The user can drag it
 * or maximize it from a grid. It animates the left menu open or closed and then tells the view
 * model which menu to switch to. It also fills a context menu from the main window's menus. On
 * load it uses MessageReceiver with the view model to subscribe to messages that change the
 * minimum width, close the window, or rebuild the menu after a language switch. On unload it hands
 * cleanup to the view model.
 */
using Client.Controls.AnimationHelper;
using Client.Modules.Components.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using Client.Service.LocalService;
using Client.Common.Base;
using Client.Common.ViewModel;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// MemoriesAndFiles.xaml 的交互逻辑
    /// </summary>
    public partial class MemoriesAndFiles : Window
    {
        public MemoriesAndFiles()
        {
            InitializeComponent();


            #region 自定义最小窗体 
            // Subscriptions are made in Loaded, where the view model is read from DataContext.
            Loaded += MemoriesAndFiles_Loaded;
            #endregion
             #region 自定义最小窗体  

            Unloaded += MemoriesAndFiles_Unloaded;
            #endregion 

        }

        #region 自定义最小窗体 
        private void MemoriesAndFiles_Unloaded(object sender, RoutedEventArgs e)
        {
            MemoriesAndFilesViewModel vm = DataContext as MemoriesAndFilesViewModel;
            // Lets the view model release what it set up; DataContext must still be a
            // MemoriesAndFilesViewModel at this point.
            vm.UnLoadedAction();

             
        }

         
        #endregion

        #region 自定义最小窗体 

        private void MemoriesAndFiles_Loaded(object sender, RoutedEventArgs e)
        {
            MemoriesAndFilesViewModel vm = DataContext as MemoriesAndFilesViewModel;

            MessageReceiver.MessageReceive(vm, "AdjustMinWidth", (obj) =>
            {
                // The payload is turned to text and parsed, so it must hold a number, e.g. 800
                // becomes the MinWidth; text that is not a number throws FormatException.
                this.MinWidth = double.Parse(obj.ToString());
            });
            MessageReceiver.MessageReceive(vm, "Restart", (Arg) =>
            {
                Close();
            });
            //界面语言切换
            MessageReceiver.MessageReceive(vm, "UpdateLangMenus", (Arg) =>
            {
                // After a language switch the context menu is rebuilt so that its items bind
                // again.
                UpdateMenus();
            });
               
        }
        #endregion
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles between Maximized and Normal; any other press drags the
            // window, which relies on the left button still being down.
            if (e.ClickCount == 2)
            {
                this.WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            }
    else
            {
              this.DragMove();
            }


   
        }
        /// <summary>
        /// Animates the menu area to the view model's MenuWidth. When the animation ends it
        /// switches to the memory menu if IsExpand1 is set, otherwise to the file menu if IsExpand2
        /// is set.
        /// </summary>
        public void HandleMenuExpand()
        {
            MemoriesAndFilesViewModel ViewModel = DataContext as MemoriesAndFilesViewModel;
            Storyboard sb = null;
            // Whatever IsMenuDetail is, rootleft joins the animated elements only when IsSplit is
            // false.
            if (ViewModel.IsMenuDetail)
            {
                if (!ViewModel.IsSplit)
                {
                    sb = AnimationHelper.ExpandMutilStoryboard(new FrameworkElement[] { rootleft, LeftMenu, MenuGrid, LeftGrid, TitleGrid }, ViewModel.MenuWidth);
                }
                else
                {
                    sb = AnimationHelper.ExpandMutilStoryboard(new FrameworkElement[] { LeftMenu, MenuGrid, LeftGrid, TitleGrid }, ViewModel.MenuWidth);
                }
            }
            else
            {
                if (!ViewModel.IsSplit)
                {
                    sb = AnimationHelper.ExpandMutilStoryboard(new FrameworkElement[] { rootleft, LeftMenu, MenuGrid, LeftGrid, TitleGrid }, ViewModel.MenuWidth);
                }
                else
                {
                    sb = AnimationHelper.ExpandMutilStoryboard(new FrameworkElement[] { LeftMenu, MenuGrid, LeftGrid, TitleGrid }, ViewModel.MenuWidth);
                }
            }
            if (sb != null)
            {
                // Hooked before Begin so that the menu change waits for the animation to finish.
                sb.Completed += (sender, e) =>
                {
                    if (ViewModel.IsExpand1)
                    {
                        ViewModel.HandleChangeMemoryMenu();
                    }
                    else if (ViewModel.IsExpand2)
                    {
                        ViewModel.HandleChangeFileMenu();
                    }
                };
            }
            sb?.Begin();
            // If the helper gives no storyboard, the same menu change runs at once, so it happens
            // either way.
            if (sb == null)
            {
                if (ViewModel.IsExpand1)
                {
                    ViewModel.HandleChangeMemoryMenu();
                }
                else if (ViewModel.IsExpand2)
                {
                    ViewModel.HandleChangeFileMenu();
                }
            }


        }

        private void calDateTo_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void calDateFrom_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void TitleGrid_Loaded(object sender, RoutedEventArgs e)
        {
            Grid g = sender as Grid;
            if (g != null && g.Tag != null)
            {
                // The grid is visible only when its Tag text equals the cached DomainType text;
                // otherwise it is collapsed and takes no space.
                g.Visibility = Client.Service.StaticService.CacheService.Current.DomainType.ToString() == g.Tag.ToString() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void menuBR_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMenus();

        }

        private void UpdateMenus()
        {


            // Assumes the main window's Content is a Border wrapping a UserControl; that control's
            // DataContext.MainMenus supplies the menu items.
            UserControl mainuc = (Application.Current.MainWindow.Content as Border).Child as UserControl;
            // Each call makes a new ContextMenu and replaces the previous one on menuBR.
            ContextMenu TCM1 = new ContextMenu();
            menuBR.ContextMenu = TCM1;
            TCM1.SetBinding(ContextMenu.ItemsSourceProperty, new Binding() { Source = mainuc, Path = new PropertyPath("DataContext.MainMenus"), Mode = System.Windows.Data.BindingMode.TwoWay, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
        }
        private void krlogo_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void cnlogos_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void More_Loaded(object sender, RoutedEventArgs e)
        {
            More = sender as Grid;
        }
        private Grid More;
        private void Op_Loaded(object sender, RoutedEventArgs e)
        {
            Op = sender as Grid;
        }
        private Grid Op;
    }

    /// <summary>
    /// Turns a bound value into Visible when its text equals the parameter's text, e.g. value 2
    /// with parameter "2"; anything else gives Collapsed. Neither the value nor the parameter may
    /// be null.
    /// </summary>
    public class ProVersionVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == value.ToString())
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way only: converting back throws.
            throw new NotSupportedException();
        }
    }
}

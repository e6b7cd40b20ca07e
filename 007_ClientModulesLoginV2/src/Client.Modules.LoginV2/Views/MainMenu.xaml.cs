/*
 * Code-behind for a WPF menu view that ties storyboard animations, the expand flags on its
 * MainMenuViewModel and named MessageEvent topics from a Prism event aggregator together. On
 * Loaded it takes the TransitionPresenter from the first behavior attached to root and then runs
 * Init. Init subscribes to the topics, keeping the tokens in the view model's SubscriptionTokens,
 * and copies the current file name and type from the presenter into the view model. Click handlers
 * change the Left, Right and Menu flags through short delayed actions. The IsHasFile dependency
 * property passes false to the view model at once, but passes true only when the presenter's next
 * transition ends.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.Prism;
using Client.Common.Transition;
using Client.Common.ViewModel;
using Client.Controls.Attched;
using Client.Controls.Base;
using Client.Controls.Controls;
using Client.EntityModels.Enums;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.StaticService;
using Prism.Events;
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// MainMenu.xaml 的交互逻辑
    /// </summary>
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Set in MainMenu_Loaded. While it is null, the IsHasFile callback drops a change to true
        /// instead of waiting for TransitionEnd.
        /// </summary>
        private TransitionPresenter TransitionPresenter;

        public MainMenu()
        {
            InitializeComponent();
            // Init runs on every Loaded, so its subscriptions are made again each time the control
            // loads. Unloaded hands off to the view model that holds those tokens.
            Loaded += MainMenu_Loaded;
            Unloaded += MainMenu_Unloaded;
        }

        /// <summary>
        /// The DataContext must derive from ViewModelBase, or the cast gives null.
        /// </summary>
        private void MainMenu_Unloaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ViewModelBase).UnLoadedAction();
        }

        private void Init()
        {
            // Every subscription in Init passes true as the last argument and adds its token by
            // ref to SubscriptionTokens on the same DataContext.
            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("HandleRepeatAni", Arg =>
            {
                Client.Controls.AnimationHelper.AnimationHelper.HandleForeverStoryBoard(this);
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            // This topic and MainMenuLangExpand have handlers with no statements, but their tokens
            // are still stored.
            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("MainMenuLangCollapsed", Arg =>
            {
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("MainMenuLangExpand", Arg =>
            {
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            // The payload is unboxed straight to TransFileType, so a payload of any other type
            // throws InvalidCastException inside the handler.
            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("UpdateFileType", Arg =>
            {
                (DataContext as MainMenuViewModel).FileType = (TransFileType)Arg.MessageData;
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("StartTranslate", Arg =>
            {
                // The translate command runs only after HideFourMenu has finished, so the
                // four-item menu is hidden before the command gets the message payload.
                var storyboard = this.Resources["HideFourMenu"] as Storyboard;
                void OnCompleted(object sender2, EventArgs e2)
                {
                    (DataContext as MainMenuViewModel).ToTranslateCommand.Execute(Arg.MessageData);
                    // The handler detaches itself, so a later Begin of the same shared storyboard
                    // does not execute this command a second time.
                    storyboard.Completed -= OnCompleted;
                }
                storyboard.Completed += OnCompleted;

                storyboard.Begin();
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("StartBatchTranslate", Arg =>
            {
                // Same sequence as StartTranslate, with the batch command. Both topics use the one
                // HideFourMenu resource, so if both arrive before it completes, both pending
                // commands run on the same Completed.
                var storyboard = this.Resources["HideFourMenu"] as Storyboard;
                void OnCompleted(object sender2, EventArgs e2)
                {
                    (DataContext as MainMenuViewModel).ToBatchTranslateCommand.Execute(Arg.MessageData);
                    storyboard.Completed -= OnCompleted;
                }
                storyboard.Completed += OnCompleted;

                storyboard.Begin();
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);

            // This reads the named TpBehaviour element, not the field set in Loaded. If it gives
            // no TransitionPresenter, Init stops here, and neither the file sync nor the
            // UpdateMainTranslateModeLang subscription happens.
            var presenter = this.TpBehaviour.TransitionPresenter as TransitionPresenter;

            if (presenter == null) return;

            // If Content is not a UILogedMenuModel, lgm is null, and reading lgm.FileType below
            // throws. The catch turns that into "no file".
            var lgm = presenter.Content as UILogedMenuModel;

            var logVm = (presenter.DataContext as ViewModelBase);

            // If the view model has no file yet, the menu model's FileType is tried first and the
            // LoginViewModel's IsHasFile second. If it already has one, name and type are
            // refreshed from the presenter's view model.
            if ((DataContext as MainMenuViewModel).IsHasFile == false)
            {
                try
                {
                    (DataContext as MainMenuViewModel).IsHasFile = (lgm.FileType == null) ? false : true;
                }
                catch
                {
                    (DataContext as MainMenuViewModel).IsHasFile = false;
                }

                if ((DataContext as MainMenuViewModel).IsHasFile)
                {
                    (DataContext as MainMenuViewModel).TransFileName = logVm.TransFileName;
                    (DataContext as MainMenuViewModel).FileType = lgm.FileType;
                }
                else
                {

                    // This branch reads the presenter's DataContext as a LoginViewModel, while
                    // logVm reads it only as a ViewModelBase.
                    if ((presenter.DataContext as LoginViewModel).IsHasFile)
                    {
                        (DataContext as MainMenuViewModel).IsHasFile = true;
                        (DataContext as MainMenuViewModel).TransFileName = logVm.TransFileName;
                        (DataContext as MainMenuViewModel).FileType = logVm.TransFileType;
                    }

                }
            }
            else
            {

                (DataContext as MainMenuViewModel).TransFileName = logVm.TransFileName;
                (DataContext as MainMenuViewModel).FileType = logVm.TransFileType;
            }

            // Subscribed only after the presenter check passes. It reruns TextBlock_Loaded on tbtm
            // with null args to refresh the mode label and tooltip.
            MessageEventExtessions.Register(EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("UpdateMainTranslateModeLang", Arg =>
            {
                this.TextBlock_Loaded(tbtm, null);
            }, true), ref (DataContext as ViewModelBase).SubscriptionTokens);
        }

        private void MainMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Takes element 0 of root's behaviors and casts it to TpBehaviour. Root must have at
            // least one behavior, and that first one must be a TpBehaviour.
            TransitionPresenter = (Interaction.GetBehaviors(root)[0] as TpBehaviour).TransitionPresenter as TransitionPresenter;

            Init();
        }

        /// <summary>
        /// Ignored in the off version. Otherwise it marks the move as coming from the menu, then
        /// opens the left panel.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CacheService.Current.IsOffVersion) return;

            HandleMenusVar();
            HandleLeft();
        }

        /// <summary>
        /// Same as the left-grid handler, but opens the right panel.
        /// </summary>
        private void Grid_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            if (CacheService.Current.IsOffVersion) return;

            HandleMenusVar();
            HandleRight();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Ends the process at once with exit code 0.
            Environment.Exit(0);
        }

        /// <summary>
        /// When all three flags are false, calling this opens the main menu and returns. Otherwise
        /// it closes only the main menu and leaves the Left and Right flags as they are.
        /// </summary>
        public void HiddenAll()
        {
            var VM = DataContext as MainMenuViewModel;

            if (VM.IsExpandMenu == false && VM.IsExpandLeft == false && VM.IsExpandRight == false)
            {
                VM.IsExpandMenu = true;
                return;
            }

            if (VM.IsExpandMenu)
            {
                AdornerAttched.SetIsShowAdorner(Up, false);
                VM.IsExpandMenu = false;
            }
        }

        /// <summary>
        /// ViewModel is captured before the delay. After 0.01 the adorner is hidden, the main menu
        /// closes and only the left side stays expanded. Left and Right are set as a pair, so at
        /// most one is true after this runs.
        /// </summary>
        private void HandleLeft()
        {

            var ViewModel = DataContext as MainMenuViewModel;

            PrismAsyncHelper.DelayAction(new Action(() =>
            {
                AdornerAttched.SetIsShowAdorner(Up, false);
                ViewModel.IsExpandMenu = false;

                ViewModel.IsExpandLeft = true;
                ViewModel.IsExpandRight = false;
            }), 0.01);
        }

        private void HandleRight()
        {
            var ViewModel = DataContext as MainMenuViewModel;

            PrismAsyncHelper.DelayAction(new Action(() =>
            {
                AdornerAttched.SetIsShowAdorner(Up, false);
                ViewModel.IsExpandMenu = false;

                ViewModel.IsExpandRight = true;
                ViewModel.IsExpandLeft = false;
            }), 0.01);
        }

        /// <summary>
        /// IsShowMenu decides the direction. Opening is delayed by 0.01 and collapses both sides.
        /// Closing happens at once and also hides the Up adorner. If the menu is already in the
        /// wanted state, nothing changes.
        /// </summary>
        public void HandleMenu()
        {


            var ViewModel = DataContext as MainMenuViewModel;

            if (ViewModel.IsShowMenu)
            {
                if (ViewModel.IsExpandMenu == false)
                {
                    PrismAsyncHelper.DelayAction(new Action(() =>
                    {
                        ViewModel.IsExpandMenu = true;
                        ViewModel.IsExpandRight = false;
                        ViewModel.IsExpandLeft = false;
                    }), 0.01);
                }
            }
            else
            {
                if (ViewModel.IsExpandMenu)
                {
                    AdornerAttched.SetIsShowAdorner(Up, false);
                    ViewModel.IsExpandMenu = false;
                }
            }
        }

        /// <summary>
        /// Same logic as HandleMenu, but the delayed open also writes a line to the console.
        /// </summary>
        public void HandleMenu2()
        {
            var ViewModel = DataContext as MainMenuViewModel;

            if (ViewModel.IsShowMenu)
            {
                if (ViewModel.IsExpandMenu == false)
                {
                    PrismAsyncHelper.DelayAction(new Action(() =>
                    {
                        ViewModel.IsExpandMenu = true;
                        ViewModel.IsExpandRight = false;
                        Console.WriteLine(" ViewModel.IsExpandRight = false 2");
                        ViewModel.IsExpandLeft = false;
                    }), 0.01);
                }
            }
            else
            {
                if (ViewModel.IsExpandMenu)
                {
                    AdornerAttched.SetIsShowAdorner(Up, false);
                    ViewModel.IsExpandMenu = false;
                }
            }
        }

        private void MenuItem_Click2(object sender, RoutedEventArgs e)
        {
            var VM = DataContext;
        }

        /// <summary>
        /// Picks a random storyboard index from 0 to 3 that differs from the last one. A repeat
        /// moves up by one, except 3, which moves down. For example, last 1 and draw 1 gives 2;
        /// last 3 and draw 3 gives 2.
        /// </summary>
        public void HandleHasFile()
        {
            Random number = new Random();
            int StorySeed = number.Next(0, 4);

            if (StorySeed == StoryIntSeed)
            {
                if (StorySeed != 3)
                {
                    StorySeed++;
                }
                else
                {
                    StorySeed--;
                }
            }
            StoryIntSeed = StorySeed;
            // Resource keys MenuToFile0 through MenuToFile3 are read using the index chosen above.
            var storyboard = this.Resources[$"MenuToFile{StoryIntSeed}"] as Storyboard;
            void OnCompleted(object sender, EventArgs e)
            {
                storyboard.Completed -= OnCompleted;
            }
            storyboard.Completed += OnCompleted;

            storyboard?.Begin();
        }
        /// <summary>
        /// Shared by HandleHasFile and HandleNoFile, so the reverse animation matches the last
        /// forward one. It starts at 0, so HandleNoFile before any HandleHasFile plays FileToMenu0.
        /// </summary>
        int StoryIntSeed = 0;
        /// <summary>
        /// Plays the FileToMenu storyboard that matches the last MenuToFile one.
        /// </summary>
        public void HandleNoFile()
        {
            var storyboard = this.Resources[$"FileToMenu{StoryIntSeed}"] as Storyboard;
            void OnCompleted(object sender, EventArgs e)
            {
                var logVm = ((this.TpBehaviour.TransitionPresenter as TransitionPresenter).DataContext as ViewModelBase);

                // When the animation ends, it sends UpdateTranslateFileName with null data, but
                // only if the presenter's view model has a file name and is not translating.
                if (!string.IsNullOrEmpty(logVm.TransFileName) && !logVm.IsTranslating)
                {
                    MessageBase.NotifyObject("UpdateTranslateFileName", null);
                }
                storyboard.Completed -= OnCompleted;
            }
            storyboard.Completed += OnCompleted;
            storyboard?.Begin();
        }

        public bool IsHasFile
        {
            get { return (bool)GetValue(IsHasFileProperty); }
            set { SetValue(IsHasFileProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsHasFile.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsHasFileProperty =
            DependencyProperty.Register("IsHasFile", typeof(bool), typeof(MainMenu), new PropertyMetadata(false, ((sender, e) =>
            {
                // NewValue is a boxed bool, read back by parsing its string form.
                if (e.NewValue != null)
                {
                    var Menu = (sender as MainMenu);
                    var vm = Menu.DataContext as MainMenuViewModel;
                    if (bool.Parse(e.NewValue.ToString()))
                    {
                        // True waits for the presenter's next TransitionEnd, and the handler
                        // detaches itself after that one use. If false arrives before the
                        // transition ends, the view model gets false first and then the pending
                        // true.
                        if (Menu.TransitionPresenter != null)
                        {
                            void OnTransitionEnd(object sender2, RoutedEventArgs e2)
                            {
                                vm.IsHasFile = bool.Parse(e.NewValue.ToString());

                                Menu.TransitionPresenter.TransitionEnd -= OnTransitionEnd;
                            }
                            Menu.TransitionPresenter.TransitionEnd += OnTransitionEnd;
                        }
                    }
                    else
                    {
                        vm.IsHasFile = bool.Parse(e.NewValue.ToString());
                    }
                }
            })));

        public bool IsCorner
        {
            get { return (bool)GetValue(IsCornerProperty); }
            set { SetValue(IsCornerProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsCorner.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsCornerProperty =
            DependencyProperty.Register("IsCorner", typeof(bool), typeof(MainMenu), new PropertyMetadata(false, ((sender, e) =>
            {
                // The callback only reads DataContext, so IsCorner changes nothing in the view
                // model.
                if (e.NewValue != null)
                {
                    var vm = (sender as MainMenu).DataContext;
                }
            })));

        private void grback_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Ignored in the off version. Otherwise it only marks the move as coming from the menu.
        /// </summary>
        private void Down_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CacheService.Current.IsOffVersion) return;

            HandleMenusVar();
        }

        /// <summary>
        /// Sets FromMenu on the presenter's UILogedMenuModel content. The grid handlers call it
        /// before they open a side panel.
        /// </summary>
        private void HandleMenusVar()
        {
            ((this.TpBehaviour.TransitionPresenter as TransitionPresenter).Content as UILogedMenuModel).FromMenu = true;
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ToolTip_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
        }

        private void logGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Unlike the Down and grid handlers, this one does not check IsOffVersion.
        /// </summary>
        private void Up_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleMenusVar();
        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After ShowFourMenu, the Up adorner follows the cached ShowAdorner setting. After
        /// HideFourMenu it is always turned off.
        /// </summary>
        private void ShowFourMenu_Completed(object sender, EventArgs e)
        {
            AdornerAttched.SetIsShowAdorner(Up, CacheService.Current.ShowAdorner);
        }

        private void Storyboard_Completed_1(object sender, EventArgs e)
        {
        }

        private void HideFourMenu_Completed(object sender, EventArgs e)
        {
            AdornerAttched.SetIsShowAdorner(Up, false);
        }

        private void grid_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        private void logGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Logo_Loaded(object sender, RoutedEventArgs e)
        {


            // Logo and KRLogo use opposite tests on the region, so for any region exactly one of
            // the two is visible. The check runs only when each element loads.
            if (CountryBase.CountryRegion == CountryRegion.KOR)
            {
                (sender as FrameworkElement).Visibility = Visibility.Collapsed;
            }
            else
            {
                (sender as FrameworkElement).Visibility = Visibility.Visible;
            }
        }

        private void KRLogo_Loaded(object sender, RoutedEventArgs e)
        {

            if (CountryBase.CountryRegion == CountryRegion.KOR)
            {
                (sender as FrameworkElement).Visibility = Visibility.Visible;
            }
            else
            {
                (sender as FrameworkElement).Visibility = Visibility.Collapsed;
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sets a short label and a tooltip for the current translate mode. A mode other than these
        /// three leaves the text as it was. UpdateMainTranslateModeLang also calls this, with tbtm
        /// as the sender.
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            if (CacheService.Current.TranslateMode == TranslateMode.exactmode)
            {
                (sender as TextBlock).Text = LanguageManager.Lang.StringLabel_ExactTranslateShort;
                (sender as TextBlock).ToolTip = LanguageManager.Lang.StringMenu_ExactMode;
            }
            else if (CacheService.Current.TranslateMode == TranslateMode.normalmode)
            {
                (sender as TextBlock).Text = LanguageManager.Lang.StringLabel_NormalTranslateShort;
                (sender as TextBlock).ToolTip = LanguageManager.Lang.StringMenu_NormalMode;
            }
            else if (CacheService.Current.TranslateMode == TranslateMode.ocrmode)
            {
                (sender as TextBlock).Text = LanguageManager.Lang.StringLabel_OCRTranslateShort;
                (sender as TextBlock).ToolTip = LanguageManager.Lang.StringMenu_OCRMode;
            }
        }

        private void Up_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// In the off version the path turns light gray. Otherwise it keeps the fill set in XAML.
        /// </summary>
        private void UpBack1_Loaded(object sender, RoutedEventArgs e)
        {
            var path = sender as System.Windows.Shapes.Path;

            if (path != null)
            {
                if (CacheService.Current.IsOffVersion)
                {
                    path.Fill = System.Windows.Media.Brushes.LightGray;
                }
            }

        }

        /// <summary>
        /// The three flag handlers pass FlagLists entries 0, 1 and 2 to ChangeOffLangCommand. They
        /// do so only when the presenter's DataContext is a LoginViewModel, and the last handler
        /// needs at least three entries.
        /// </summary>
        private void Flagfr_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var logVm = ((this.TpBehaviour.TransitionPresenter as TransitionPresenter).DataContext as LoginViewModel);
            if (logVm != null)
            {
                logVm.ChangeOffLangCommand.Execute(logVm.FlagLists[0]);
            }
        }

        private void Grid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            var logVm = ((this.TpBehaviour.TransitionPresenter as TransitionPresenter).DataContext as LoginViewModel);
            if (logVm != null)
            {
                logVm.ChangeOffLangCommand.Execute(logVm.FlagLists[1]);
            }
        }

        private void Grid_MouseLeftButtonDown_3(object sender, MouseButtonEventArgs e)
        {
            var logVm = ((this.TpBehaviour.TransitionPresenter as TransitionPresenter).DataContext as LoginViewModel);
            if (logVm != null)
            {
                logVm.ChangeOffLangCommand.Execute(logVm.FlagLists[2]);
            }
        }

        /// <summary>
        /// A right-click on the mode label shows BR. MenuItem_Click_1 and Storyboard_Completed_2
        /// collapse it again.
        /// </summary>
        private void Tbtm_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            BR.Visibility = Visibility.Visible;
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            BR.Visibility = Visibility.Collapsed;
        }

        private void Storyboard_Completed_2(object sender, EventArgs e)
        {
            BR.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The three mode handlers send the names normalmode, exactmode and ocrmode. These match
        /// the TranslateMode members that TextBlock_Loaded checks.
        /// </summary>
        private void Mode1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MessageBase.Notify("ChangeTranslateMode", "normalmode");
        }

        private void Mode2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MessageBase.Notify("ChangeTranslateMode", "exactmode");
        }

        private void Mode3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MessageBase.Notify("ChangeTranslateMode", "ocrmode");
        }
    }
}

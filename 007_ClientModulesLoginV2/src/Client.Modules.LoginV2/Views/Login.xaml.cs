/*
 * Code-behind for a WPF login and floating-logo view. When the control loads, it connects to its
 * LoginViewModel in two ways: Rx streams throttle changes to the view model's expand and hover
 * properties, and named messages are routed to window actions. Drag handlers compare the logo's
 * position with guide elements to decide whether to dock it to a screen edge or animate it back
 * into an open layout. MDX/MDY record where the last layout animation left it. Dropped files are
 * checked and sent out as translate messages, and a looping demo guide moves an arrow through
 * GRLocation and GRFile children. Every handler relies on Login_Loaded having set ViewModel first.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls;
using Client.Controls.AnimationHelper;
using Client.Controls.Base;
using Client.Controls.Themes;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.Views;
using Client.Modules.LoginV2.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Lib.Log;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : UserControl
    {
        /// <summary>
        /// Read once in Login_Loaded. The four edge handlers check it and refuse to dock toward the
        /// side where the taskbar sits, clearing IsCorner instead.
        /// </summary>
        TaskBarLocation TaskBarLocation;
        /// <summary>
        /// Cast from DataContext in Login_Loaded. It stays null before Loaded or if DataContext is
        /// another type, and almost every handler below dereferences it.
        /// </summary>
        LoginViewModel ViewModel;
        /// <summary>
        /// Reset to false on Loaded and set to true each time ToNormal_Completed runs, so it
        /// records that a layout animation has finished at least once since loading.
        /// </summary>
        private bool fromCorner { get; set; }

        /// <summary>
        /// Reset on Loaded and set true on the first logo drag move.
        /// </summary>
        private bool preDragged { get; set; }
        /// <summary>
        /// Set true only when the logo is dragged while IsCorner holds, meaning the drag began from
        /// a docked position.
        /// </summary>
        private bool fromDrag { get; set; }
        /// <summary>
        /// Starts true. HandleToggleMenuClick consumes it on the next drag finish and then clears
        /// it. HandledOverOnMenu sets it again when the pointer leaves the menu while the logo is
        /// not docked.
        /// </summary>
        bool fromOverChanged = true;

        /// <summary>
        /// All wiring waits for Loaded because it needs DataContext and the host window from
        /// Window.GetWindow(this).
        /// </summary>
        public Login()
        {
            InitializeComponent();
            // Subscribed once, with no matching unsubscribe. If Loaded fires again, every message
            // receiver and Rx subscription below is added a second time.
            this.Loaded += Login_Loaded;
        }

        /// <summary>
        /// Plays the ShowTips storyboard from the control's own resources. The ShowCTRLC message is
        /// routed here.
        /// </summary>
        public void ShowCTRLC()
        {
            (this.Resources["ShowTips"] as Storyboard).Begin();
        }

        /// <summary>
        /// 首次加载
        /// </summary>
        private void Login_Loaded(object sender, RoutedEventArgs e)
        {
            // Returns early in the designer so that no Rx subscriptions, message handlers or
            // window lookups run there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Clears the three drag-related flags so each load starts with no drag history.
            preDragged = fromCorner = fromDrag = false;

            // In the Singapore region the topbr element is collapsed. NewLoginUI makes the
            // matching region choice for the start logo model.
            if (CountryBase.CountryRegion == CountryRegion.Singapore)
            {
                topbr.Visibility = Visibility.Collapsed;
            }
            // Sampled only here, so if the taskbar is moved later, the docking checks keep using
            // the old side.
            TaskBarLocation = TaskBarHelper.GetTaskBarLocation();

            ViewModel = DataContext as LoginViewModel;

            // The HandleFirstGuide message is accepted with an empty handler, so sending it
            // triggers nothing in this view.
            MessageReceiver.MessageReceive(ViewModel, "HandleFirstGuide", Arg => { });
            // Filters PropertyChanged down to IsExpandRight and IsExpandLeft, snapshots both as a
            // tuple, and emits the last tuple only after 0.2 s with no further change.
            // DistinctUntilChanged drops a repeat of the previously emitted pair, and ObserveOn
            // moves delivery to the dispatcher because HandleExpandLang touches UI elements.
            // Example: right turns on and off within 0.1 s, so after 0.2 s of quiet one
            // (false,false) is emitted. If the last emission was already (false,false), nothing
            // reaches HandleExpandLang.
            Observable.FromEventPattern<PropertyChangedEventArgs>(ViewModel, nameof(ViewModel.PropertyChanged))
           .Where(a => a.EventArgs.PropertyName == nameof(ViewModel.IsExpandRight) || a.EventArgs.PropertyName == nameof(ViewModel.IsExpandLeft))
           // 只发射单击后最后一个事件
           .Select(_ => (ViewModel.IsExpandRight, ViewModel.IsExpandLeft))
           .Throttle(TimeSpan.FromSeconds(0.20)) // 等待静默结束才发射信号
           .DistinctUntilChanged()
           .ObserveOn(Application.Current.Dispatcher)
           .Subscribe(t => { HandleExpandLang(t); });


            // Same pattern for IsOverOnMenu with a 0.3 s quiet period. If the pointer enters and
            // leaves within 0.3 s, only the final value is seen, and if that equals the last value
            // delivered, HandledOverOnMenu is not called at all.
            Observable.FromEventPattern<PropertyChangedEventArgs>(ViewModel, nameof(ViewModel.PropertyChanged))
          .Where(a => a.EventArgs.PropertyName == nameof(ViewModel.IsOverOnMenu))
          // 只发射单击后最后一个事件
          .Select(_ => ViewModel.IsOverOnMenu)
          .Throttle(TimeSpan.FromSeconds(0.30)) // 等待静默结束才发射信号
          .DistinctUntilChanged()
          .ObserveOn(Application.Current.Dispatcher)
          .Subscribe(t => { HandledOverOnMenu(t); });

            MessageReceiver.MessageReceive(ViewModel, "ShowCTRLC", Arg =>
            {
                ShowCTRLC();
            });

            // HandleAniEnable sends this message after switching animation timing, so looping
            // storyboards are handed to AnimationHelper.HandleForeverStoryBoard again.
            MessageReceiver.MessageReceive(ViewModel, "HandleRepeatAni", Arg =>
            {
                AnimationHelper.HandleForeverStoryBoard(this);
            });

            // Acts only while ViewProcess is StartLogo. It first shows the hidden host window,
            // then either brings an existing MemoriesAndFiles window forward or creates one.
            MessageReceiver.MessageReceive(ViewModel, "ShowMemoriesAndFiles", Arg =>
            {
                if (!(CacheService.Current.ViewProcess == CurrentViewProcess.StartLogo)) return;
                if (!Window.GetWindow(this).IsVisible)
                {
                    // show
                    Log.Info("ShowMemoriesAndFiles->Show!");
                    Window.GetWindow(this).Show();
                }

                // Windows are matched by exact type, so at most one MemoriesAndFiles window is
                // created from here while one is open.
                if (Application.Current.Windows.Cast<Window>().Any(Win => Win.GetType() == typeof(MemoriesAndFiles)))
                {
                    var existing = Application.Current.Windows.Cast<Window>().First(Win => Win.GetType() == typeof(MemoriesAndFiles));
                    // A minimized window is restored to Normal before Activate is called. Activate
                    // alone is used when the window is already visible.
                    if (existing.WindowState == System.Windows.WindowState.Minimized)
                    {
                        existing.WindowState = System.Windows.WindowState.Normal;
                        existing.Activate();
                    }
                    else
                    {
                        existing.Activate();
                    }
                }
                else
                {
                    // Arg must stringify to "True" or "False" (any casing), otherwise bool.Parse
                    // throws. It is read only on the create path and stored before the window is
                    // constructed.
                    CacheService.Current.IsShowWithMemory = bool.Parse(Arg.ToString());

                    var memoriesandFiles = new MemoriesAndFiles();
                    memoriesandFiles.Loaded += MemoriesAndFiles_Loaded;
                    // Declared as null first so that the lambda can refer to itself. On Closed it
                    // removes both the Loaded handler and itself from the window instance.
                    EventHandler closed = null;
                    closed = (send, args) =>
                    {
                        memoriesandFiles.Loaded -= MemoriesAndFiles_Loaded;
                        memoriesandFiles.Closed -= closed;
                    };
                    memoriesandFiles.Closed += closed;
                    memoriesandFiles.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    memoriesandFiles.ShowInTaskbar = true;
                    memoriesandFiles.Show();
                }
            });

            MessageReceiver.MessageReceive(ViewModel, "UpdateToggleMenu", Arg =>
            {
                // Each UpdateToggleMenu message flips IsToggleMenu, so two messages in a row
                // cancel out.
                ViewModel.IsToggleMenu = !ViewModel.IsToggleMenu;
            });

            MessageReceiver.MessageReceive(ViewModel, "Restart", Arg =>
            {
                // Closes every open window except MainWindow that is a Prism DefaultWindow popup,
                // then runs the restart sequence. ToList snapshots the collection because closing
                // windows changes Application.Current.Windows.
                Application.Current.Windows.Cast<Window>().ToList().Where(window => window != Application.Current.MainWindow).ToList()
                .Where(T => T is Prism.Interactivity.DefaultPopupWindows.DefaultWindow).ToList().ForEach(W => W.Close());
                Restart();
            });

            MessageReceiver.MessageReceive(ViewModel, "ShowOrHideFloatWindow", Arg =>
            {
                // Arg is parsed the same way as above. False hides the host window and true shows
                // it, and IsVisible is checked first so the log line appears only on a real
                // change.
                if (!bool.Parse(Arg.ToString()))
                {
                    if (Window.GetWindow(this).IsVisible)
                    {
                        // hide
                        Log.Info("ShowOrHideFloatWindow->Hide!");
                        Window.GetWindow(this).Hide();
                    }
                }
                else
                {
                    if (!Window.GetWindow(this).IsVisible)
                    {
                        // show
                        Log.Info("ShowOrHideFloatWindow->Show!");
                        Window.GetWindow(this).Show();
                    }
                }
            });

            MessageReceiver.MessageReceive(ViewModel, "Updating", Arg =>
            {
                // Hides the host window whatever its state, with no log line and no matching show
                // here.
                Window.GetWindow(this).Hide();
            });


            // CloseNotify posts ShowOrHideSmallNotify with false, which arrives at this handler.
            MessageReceiver.MessageReceive(ViewModel, "ShowOrHideSmallNotify", ShowOrHideSmallNotify);
            // Lets the view model veto closing the host window, through Login_Closing.
            Window.GetWindow(this).Closing += Login_Closing;
            Log.Info("Has Server End!");

            MessageReceiver.MessageReceive(ViewModel, "ToHandleTrans", Arg => { });
        }

        /// <summary>
        /// Static and empty. It exists so ShowMemoriesAndFiles has a named handler to attach and
        /// later detach.
        /// </summary>
        internal static void MemoriesAndFiles_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void CloseNotify()
        {
            // Posts the message that Login_Loaded routes to ShowOrHideSmallNotify, passing false.
            MessageBase.NotifyObject("ShowOrHideSmallNotify", false);
        }

        /// <summary>
        /// Receives the throttled IsOverOnMenu value. On hover while docked it replaces the corner
        /// model with the logged-in menu, or with the translation model during a translation, then
        /// asks ToNormalLayOut to animate the logo out. When the pointer leaves and the logo is not
        /// docked, it re-arms fromOverChanged for the next click.
        /// </summary>
        private void HandledOverOnMenu(bool t)
        {
            if (t)
            {
                if (ViewModel.IsCorner)
                {
                    if (!ViewModel.IsTranslating)
                    {
                        ViewModel.MenuModel = new UILogedMenuModel();
                    }
                    else
                    {
                        ViewModel.MenuModel = new UITransModel();
                    }
                }

                // Runs on every hover, docked or not. ToNormalLayOut itself skips the animation
                // when the logo has not moved since the last layout and is not docked.
                ToNormalLayOut();
            }
            else
            {
                if (!ViewModel.IsCorner)
                {
                    fromOverChanged = true;
                }
            }
        }

        /// <summary>
        /// If the logo sits where the last layout left it (MDX, MDY) and is docked, the full layout
        /// search runs again. Otherwise only the side whose language list just opened is checked
        /// for room.
        /// </summary>
        private void HandleExpandLang((bool IsExpandRight, bool IsExpandLeft) t)
        {
            if (MDX == MDLogo.X && MDY == MDLogo.Y && ViewModel.IsCorner)
            {
                HandleLayout();
            }
            else
            {
                if (t.IsExpandRight)
                {
                    // The logo's origin is measured in rightline's coordinates. Only when -459 <
                    // p.X <= -240 is the logo shifted by ToNormalRight2 after a 0.1 delay.
                    // Example: p.X = -300 qualifies, while -200 or -500 leaves the logo where it
                    // is.
                    var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), rightline);
                    if (p.X <= -240 && p.X > -459)
                    {
                        PrismAsyncHelper.DelayAction(new Action(() =>
                        {
                            ToNormalRight2();
                        }), 0.1);
                    }
                }
                else if (t.IsExpandLeft)
                {
                    // Mirror check against leftline: 0 <= p.X < 219 triggers ToNormalLeft2 after
                    // the same delay. Example: p.X = 100 qualifies and p.X = 250 does not.
                    var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline);
                    if (p.X < 219 && p.X >= 0)
                    {
                        PrismAsyncHelper.DelayAction(new Action(() =>
                        {
                            ToNormalLeft2();
                        }), 0.1);
                    }
                }
            }


        }

        private void Login_Closing(object sender, CancelEventArgs e)
        {
            // Closing is cancelled whenever ViewModel.CanExitAction returns false.
            e.Cancel = !ViewModel.CanExitAction();
        }

        /// <summary>
        /// Keeps MDLogo centred on the login box while the box is dragged, plus the extra translate
        /// offset. Example: a loginGrid 400 wide and a logo 100 wide give MDLogo.X = MDLogin.X +
        /// 150 + translate.X.
        /// </summary>
        private void MDLogin_Dragging(object sender, MouseEventArgs e)
        {
            MDLogo.X = MDLogin.X + (loginGrid.ActualWidth - startlogogrid_Outer.ActualWidth) / 2 + translate.X;
            MDLogo.Y = MDLogin.Y + (loginGrid.ActualHeight - startlogogrid_Outer.ActualHeight) / 2 + translate.Y;
        }

        /// <summary>
        /// Logo position recorded by ToNormal_Completed. ToNormalLayOut and HandleExpandLang
        /// compare it with MDLogo to tell whether the logo has moved since the last layout
        /// animation.
        /// </summary>
        double MDX, MDY;
        /// <summary>
        /// A press sets IsMenuDragStart and clears IsMenuDragging, and only an actual move sets
        /// IsMenuDragging. A press and release without movement therefore reaches DragFinished with
        /// IsMenuDragging false, which the finish handlers treat as a click.
        /// </summary>
        private void MDLogo_DragBegun(object sender, MouseEventArgs e)
        {
            ViewModel.IsMenuDragging = false;
            ViewModel.IsMenuDragStart = true;
        }

        /// <summary>
        /// LOGO 当拖动进行中
        /// </summary>
        private void MDLogo_Dragging(object sender, MouseEventArgs e)
        {
            // Stays true until the next DragBegun, so DragFinished and its helpers can tell that
            // this gesture was a drag.
            ViewModel.IsMenuDragging = true;
            preDragged = true;
            if (ViewModel.IsCorner)
            {
                fromDrag = true;
            }

            // The first move of a docked logo undocks it: the menu model is swapped, IsCorner is
            // cleared and the layout runs. Because IsCorner is now false, later moves in the same
            // drag skip this block.
            if (ViewModel.IsCorner && ViewModel.MenuModel is UICornerModel)
            {
                ViewModel.MenuModel = new UILogedMenuModel();
                ViewModel.IsCorner = false;
                ToNormalLayOut();
            }
        }

        /// <summary>
        /// Written with the direction of the last docking animation. Nothing in this view reads it
        /// back.
        /// </summary>
        private AnimationHelper.MoveDirection MoveDirection { get; set; }

        /// <summary>
        /// LOGO 当拖动结束后
        /// </summary>
        private void MDLogo_DragFinished(object sender, MouseEventArgs e)
        {
            /// 当批量任务时，禁止拖动时的显示
            if (CacheService.Current.IsBatchTranslate) return;

            // Order matters. A click on a docked logo is undocked first, then a pending translated
            // file may open, then the toggle menu is updated, and only after that is the final
            // position tested for docking.
            HandleCornerToNormal();

            // Opens the translated file only on a plain click, as HandleHasFile's checks decide.
            HandleHasFile();

            ///判断是否有展开的侧边栏，有时只能设置IsToggleMenu，否则会有收回收起动画后出现异常
            HandleToggleMenuClick();

            // Docking is decided by exact equality on rounded offsets: left when the X offset to
            // leftline rounds to -70. Example: -70.4 rounds to -70 and docks left, while -70.6
            // rounds to -71 and falls through to the other edges.
            if (Math.Round(startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline).X) == -70)
            {
                HandleLeftCorner();
            }
            else
            {
                HandleOtherCorner();
            }
            // Cleared after the docking decision so that the drag-start state lasts through the
            // whole finish sequence.
            ViewModel.IsMenuDragStart = false;

            /// 批量任务功能
            AdjustBatchListLocationBehavior.InvokeAction?.Invoke();
        }

        /// <summary>
        /// Tests the right edge (X offset to rightline rounds to -170), then the top (Y offset to
        /// topline rounds to -70), and otherwise leaves the decision to HandleBottomCorner.
        /// </summary>
        private void HandleOtherCorner()
        {
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), rightline);
            if (Math.Round(p.X) == -170)
            {
                HandleRightCorner();
            }
            else if (Math.Round(startlogogrid_Outer.TranslatePoint(new Point(0, 0), topline).Y) == -70)
            {
                HandleTopCorner();
            }
            else
            {
                HandleBottomCorner();
            }

        }

        private void HandleBottomCorner()
        {
            // The bottom edge docks only when the Y offset to bottomline rounds to -170. Any other
            // position reaching this method leaves the logo and IsCorner unchanged.
            if (Math.Round(startlogogrid_Outer.TranslatePoint(new Point(0, 0), bottomline).Y) == -170)
            {
                // When the taskbar is at the bottom, the logo is not docked there and IsCorner is
                // cleared instead.
                if (TaskBarLocation != TaskBarLocation.Bottom)
                {
                    MoveDirection = AnimationHelper.MoveDirection.Down;
                    ToCornerDown();
                }
                else
                {
                    ViewModel.IsCorner = false;
                }
            }
        }

        private void HandleTopCorner()
        {
            // Same taskbar rule for the top edge: docking upward happens only when the taskbar is
            // not at the top.
            if (TaskBarLocation != TaskBarLocation.Top)
            {
                MoveDirection = AnimationHelper.MoveDirection.Up;
                ToCornerUp();
            }
            else
            {
                ViewModel.IsCorner = false;
            }
        }

        private void HandleRightCorner()
        {
            // Same taskbar rule for the right edge.
            if (TaskBarLocation != TaskBarLocation.Right)
            {
                MoveDirection = AnimationHelper.MoveDirection.Right;
                ToCornerRight();
            }
            else
            {
                ViewModel.IsCorner = false;
            }
        }

        private void HandleLeftCorner()
        {
            // Same taskbar rule for the left edge.
            if (TaskBarLocation != TaskBarLocation.Left)
            {
                MoveDirection = AnimationHelper.MoveDirection.Left;
                ToCornerLeft();
            }
            else
            {
                ViewModel.IsCorner = false;
            }
        }

        /// <summary>
        /// Runs on every drag finish. After a drag, IsToggleMenu always ends false. On a click with
        /// fromOverChanged armed, IsToggleMenu becomes the opposite of IsShowMenu and the flag is
        /// cleared. On later clicks it can only turn off. Example: hover away, click with
        /// IsShowMenu false, and IsToggleMenu becomes true. Click again and it becomes false. A
        /// third click leaves it false until the pointer leaves the menu again.
        /// </summary>
        public void HandleToggleMenuClick()
        {
            if (fromOverChanged)
            {
                if (ViewModel.IsMenuDragging)
                {
                    ViewModel.IsToggleMenu = false;
                }
                else
                {
                    ViewModel.IsToggleMenu = !ViewModel.IsShowMenu;
                    if (ViewModel.IsToggleMenu)
                    {
                        Console.WriteLine("ABC!");
                    }
                }

                fromOverChanged = false;
            }
            else
            {
                if (ViewModel.IsMenuDragging)
                {
                    ViewModel.IsToggleMenu = false;
                }
                else
                {
                    if (ViewModel.IsToggleMenu)
                        ViewModel.IsToggleMenu = !ViewModel.IsToggleMenu;
                    else
                        Console.WriteLine("EFG!");
                }
            }
        }

        /// <summary>
        /// 处理文件
        /// </summary>
        private void HandleHasFile()
        {
            // Requires a plain click, a pending translated file, and neither language list
            // expanded. Only then is the presented content checked.
            if (!ViewModel.IsMenuDragging && ViewModel.IsHasFile && !ViewModel.IsExpandLeft && !ViewModel.IsExpandRight)
            {
                // The check goes through outerLogoTp.Content, not ViewModel.MenuModel, so it sees
                // whatever model the presenter currently shows.
                var logedModel = outerLogoTp.Content as UILogedMenuModel;
                if (logedModel != null)
                {
                    // When FromMenu is false, IsHasFile is cleared before opening, so a second
                    // click does not open the same file again.
                    if (!logedModel.FromMenu)
                    {
                        ViewModel.IsHasFile = false;
                        Log.Info(@"Open Path->" + CacheService.Current.TransFileName);
                        LocalClientService.OpenTransletedFile(CacheService.Current.TransFileName);
                    }
                    // Reset in both cases, so a click flagged as coming from the menu suppresses
                    // only this one opening.
                    logedModel.FromMenu = false;
                }
            }
        }

        /// <summary>
        /// Undocks on a plain click. A drag has already undocked through MDLogo_Dragging, and the
        /// IsMenuDragging check keeps that from happening twice.
        /// </summary>
        private void HandleCornerToNormal()
        {
            if (ViewModel.IsCorner && ViewModel.MenuModel is UICornerModel && !ViewModel.IsMenuDragging)
            {
                ViewModel.MenuModel = new UILogedMenuModel();
                ViewModel.IsCorner = false;
                ToNormalLayOut();
            }
        }

        public void ToCorner()
        {
        }


        /// <summary>
        /// Animates the logo left by ActualWidth / 2 - 70 over KeyTimeD2 seconds; for a 200-wide
        /// logo that is 30. Tocorner_Completed marks it docked only when the storyboard finishes.
        /// </summary>
        public void ToCornerLeft()
        {
            startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline);

            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, startlogogrid_Outer.ActualWidth / 2 - 70, AnimationHelper.MoveDirection.Left, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += new System.EventHandler(Tocorner_Completed);
                s.Begin(startlogogrid_Outer);
            }

            // Direction is set at once rather than on completion. A left move maps to
            // RotateDirection.Right here, and ToCornerRight maps to Left.
            ViewModel.Direction = Common.Transition.RotateDirection.Right;
        }

        /// <summary>
        /// Same animation toward the right edge, measured against rightline.
        /// </summary>
        public void ToCornerRight()
        {
            startlogogrid_Outer.TranslatePoint(new Point(0, 0), rightline);

            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, startlogogrid_Outer.ActualWidth / 2 - 70, AnimationHelper.MoveDirection.Right, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += new System.EventHandler(Tocorner_Completed);
                s.Begin(startlogogrid_Outer);
            }

            ViewModel.Direction = Common.Transition.RotateDirection.Left;
        }

        /// <summary>
        /// Same animation toward the top edge. Direction becomes Up.
        /// </summary>
        public void ToCornerUp()
        {
            startlogogrid_Outer.TranslatePoint(new Point(0, 0), topline);

            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, startlogogrid_Outer.ActualWidth / 2 - 70, AnimationHelper.MoveDirection.Up, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += new System.EventHandler(Tocorner_Completed);
                s.Begin(startlogogrid_Outer);
            }

            ViewModel.Direction = Common.Transition.RotateDirection.Up;
        }

        /// <summary>
        /// Same animation toward the bottom edge. Direction becomes Down.
        /// </summary>
        public void ToCornerDown()
        {
            startlogogrid_Outer.TranslatePoint(new Point(0, 0), bottomline);

            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, startlogogrid_Outer.ActualWidth / 2 - 70, AnimationHelper.MoveDirection.Down, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += new System.EventHandler(Tocorner_Completed);
                s.Begin(startlogogrid_Outer);
            }

            ViewModel.Direction = Common.Transition.RotateDirection.Down;
        }

        /// <summary>
        /// 往左上角移动
        /// </summary>
        public void ToTopLeft(double time = 0.2)
        {
            // Moves the logo onto bigTL. When TimeManger.IsZero is true, the requested time is
            // ignored and a 0.05 s duration is used. Completion goes to ToNormal_Completed, which
            // records the new position.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, bigTL, AnimationHelper.LocationType.TopLeft, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));
            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }

        /// <summary>
        /// 往左下角移动
        /// </summary>
        public void ToBottomLeft(double time = 0.2)
        {
            // Same as ToTopLeft, targeting bigBL.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, bigBL, AnimationHelper.LocationType.BottomLeft, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));
            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        /// <summary>
        /// 往右上角移动
        /// </summary>
        public void ToTopRight(double time = 0.2)
        {
            // Same as ToTopLeft, targeting bigTR.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, bigTR, AnimationHelper.LocationType.TopRight, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));
            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        /// <summary>
        /// 往右下角移动
        /// </summary>
        public void ToBottomRight(double time = 0.2)
        {
            // Same as ToTopLeft, targeting bigBR.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, bigBR, AnimationHelper.LocationType.BottomRight, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));
            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }

        /// <summary>
        /// Moves left by the logo's current X offset to leftline, taken at call time.
        /// </summary>
        public void ToNormalLeft()
        {
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline);
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, p.X, AnimationHelper.MoveDirection.Left, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        /// <summary>
        /// 中间 
        /// </summary>
        public void ToCenter(double time = 0.2)
        {
            // Same as ToTopLeft, targeting the Center element, with the same 0.05 s override when
            // IsZero is set.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, Center, AnimationHelper.LocationType.Center, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        /// <summary>
        /// 往登陆框中心移动
        /// </summary>
        public Storyboard ToLoginLocation(double time = 0.2)
        {
            // Builds the path to logolocation but does not start it. Restart attaches its handlers
            // to the returned storyboard and begins it, and a null result is passed straight back.
            var s = AnimationHelper.CaculatePathAni(startlogogrid_Outer, logolocation, AnimationHelper.LocationType.Center, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));

            return s;
        }

        public void ToLoginCenter(double time = 0.2)
        {
            var s = AnimationHelper.CaculatePathAni(loginGrid, loginLocationGrid, AnimationHelper.LocationType.Center, TimeSpanManager.TimeManger.IsZero == true ? 0.05 : (time));
        }

        /// <summary>
        /// Moves left by the offset to leftline minus 220. Example: p.X = 100 gives -120.
        /// </summary>
        public void ToNormalLeft2()
        {
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline);
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, p.X - 220, AnimationHelper.MoveDirection.Left, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        public void ToNormalRight()
        {
            // Distance is -(p.X + ActualWidth). Example: p.X = -300 with a 100-wide logo gives
            // 200.
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), rightline);
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, -(p.X + startlogogrid_Outer.ActualWidth), AnimationHelper.MoveDirection.Right, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }

        public void ToNormalRight2()
        {
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), rightline);
            // Distance is -(p.X + 459). Over the range HandleExpandLang accepts, p.X = -240 gives
            // 219 and p.X = -300 gives 159, and the excluded bound -459 would give 0.
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, -(p.X + 389 + 70), AnimationHelper.MoveDirection.Right, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }


        /// <summary>
        /// 往上方向移动
        /// </summary>
        public void ToNormalUp()
        {
            // Moves up by the Y offset to topline.
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), topline);
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, p.Y, AnimationHelper.MoveDirection.Up, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }
        /// <summary>
        /// 往下方向移动
        /// </summary>
        public void ToNormalDown()
        {
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bottomline);
            // Distance is -(p.Y + ActualHeight). Example: p.Y = -300 with a 100-high logo gives
            // 200.
            var s = AnimationHelper.CaculatePathAniPoint(startlogogrid_Outer, -(p.Y + startlogogrid_Outer.ActualHeight), AnimationHelper.MoveDirection.Down, TimeSpanManager.TimeManger.Unit.KeyTimeD2.TimeSpan.TotalSeconds);

            if ((s != null))
            {
                s.Completed += ToNormal_Completed;
                s.Begin(startlogogrid_Outer);
            }
        }

        /// <summary>
        /// 边角动画完成
        /// </summary>
        private void Tocorner_Completed(object sender, EventArgs e)
        {
            // Runs when a docking animation ends. The corner model copies the current translation
            // state and percentage, and IsCorner is set only after the model is in place.
            ViewModel.MenuModel = new UICornerModel()
            {
                IsTranslating = ViewModel.IsTranslating,
                TranslatePercent = ViewModel.TranslatePercent
            };
            ViewModel.IsCorner = true;
        }

        /// <summary>
        /// 其他动画完成
        /// </summary>
        private void ToNormal_Completed(object sender, EventArgs e)
        {
            Console.WriteLine(@" startlogogrid_Outer.IsHitTestVisible = ToNormal_Completed;");
            // Decides which element takes input once the logo settles. Before login the login grid
            // takes input and the logo does not. If a guide is pending, the logo is blocked and
            // the guide starts, and IsShowGuide is cleared so the guide runs only once. Otherwise
            // the logo becomes clickable.
            if (CacheService.Current.ViewProcess == CurrentViewProcess.BeforeLogin)
            {
                loginGrid.IsHitTestVisible = true;
                startlogogrid_Outer.IsHitTestVisible = false;
                Console.WriteLine(" startlogogrid_Outer.IsHitTestVisible = BeforeLogin;");
            }
            else if (ViewModel.IsShowGuide)
            {
                startlogogrid_Outer.IsHitTestVisible = false;
                ShowGuideDemoRepeat();
                ViewModel.IsShowGuide = false;
                Console.WriteLine(" startlogogrid_Outer.IsHitTestVisible = IsShowGuide;");
            }
            else
            {
                startlogogrid_Outer.IsHitTestVisible = true;
                Console.WriteLine(@" startlogogrid_Outer.IsHitTestVisible = true;");
            }


            // Every completed layout animation ends undocked, and MDX/MDY are set from the final
            // MDLogo position. ToNormalLayOut and HandleExpandLang rely on that baseline.
            ViewModel.IsCorner = false;
            fromCorner = true;
            MDX = MDLogo.X;
            MDY = MDLogo.Y;
            // Publishes the logo's new screen rectangle to AnimationHelper.rec.
            UpdateLocation();
        }


        /// <summary>
        /// The element the guide points at. HandleFirstGuide sets it on first login, and
        /// CaculateMove animates the arrow and a file element toward it.
        /// </summary>
        FrameworkElement target;

        #region 演示操作
        /// <summary>
        /// 完成演示后调用
        /// </summary>
        private void ShowDemoGuide_Completed(object sender, EventArgs e)
        {
            // This local shadows the target field, so the field keeps its earlier value.
            var target = HandleFirstGuide();
            // The callback runs when the Word grid's arrow and polygon finish scaling. The Word
            // grid then travels to the target, and on arrival Sb_Completed plays CallOutSb.
            var sb = HandleShowDemoGuide(Word, new Action(() =>
            {
                var storb = AnimationHelper.GetToTargetElementPath(Word, target, demoGrid2);
                storb.Completed += Sb_Completed;
                storb.Begin(Word);

            }));

            sb.Begin();
        }

        public void ShowMenuAction()
        {
        }

        /// <summary>
        /// 处理无角落，转移至全局
        /// </summary>
        private void HandleNoCornerToDisplayAll()
        {
            // Tries left, right, up and down in that order. Each Handle* method returns true once
            // it has started an animation, and the first true stops the chain.
            if (!HandleLeft())
            {
                if (!HandleRight())
                {
                    if (!HandleUp())
                    {
                        HandleDown();
                    }
                }
            }
        }

        private void ToNormalLayOut()
        {
            // If the logo has not moved since the last layout, the layout is redone only while
            // docked. Any move since then always runs it. Example: a docked logo hovered in place
            // re-lays out, while an undocked one that has not moved is left alone.
            if (MDX == MDLogo.X && MDY == MDLogo.Y)
            {
                if (ViewModel.IsCorner)
                {
                    HandleLayout();
                }
            }
            else
            {
                HandleLayout();
            }
        }

        private void HandleLayout()
        {
            // Left is tried first, then right, up and down.
            if (!HandleLeft())
            {
                HandleOtherDirectionFormLeft();
            }
        }

        /// <summary>
        /// 处理从下方 分析布局
        /// </summary>
        private void HandleOtherDirectionFormDown()
        {
            // Order when coming from below: left, right, then up. Down is never tried.
            if (!HandleLeft())
            {
                if (!HandleRight())
                {
                    HandleUp();
                }
            }
        }

        /// <summary>
        /// 处理从上方 分析布局
        /// </summary>
        private void HandleOtherDirectionFormTop()
        {
            // Order when coming from above: left, right, then down.
            if (!HandleLeft())
            {
                if (!HandleRight())
                {
                    HandleDown();
                }
            }
        }

        /// <summary>
        /// 处理从右方 分析布局
        /// </summary>
        private void HandleOtherDirectionFromRight()
        {
            // Order when coming from the right: left, up, then down. The && stops at the first
            // method that returns true.
            if (!HandleLeft() && !HandleUp())
            {
                HandleDown();
            }
        }

        /// <summary>
        /// 处理从左方 分析布局
        /// </summary>
        private void HandleOtherDirectionFormLeft()
        {
            // Right, then up, then down. Left has already failed when HandleLayout calls this.
            if (!HandleRight())
            {
                if (!HandleUp())
                {
                    HandleDown();
                }
            }
        }

        /// <summary>
        /// 处理接近边角Visibility模式为Collapse的属性
        /// </summary>
        private void ToDisplay240pxSizeFunc()
        {
            // Acts only when the X offset to leftline is within [-70, 0]. A Y offset within [-70,
            // 0] goes to the top-left position, and any other Y moves left. Y exactly 0 takes the
            // top-left branch.
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), leftline);
            if (p.X <= 0 && p.X >= -70)
            {
                if (p.Y >= -70 && p.Y <= 0)
                {
                    //左上角
                    ToTopLeft();
                }
                else if (p.Y <= 70 && p.Y >= 0)
                {
                    //左侧
                    ToNormalLeft();
                }
                else
                {
                    ToNormalLeft();
                }
            }
        }

        /// <summary>
        /// 处理右方没有值，向右方展开
        /// </summary>
        private bool HandleRight()
        {
            // t and b are the logo's offsets to bigTR and bigBR, and all tests use rounded values.
            var t = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigTR);
            var b = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigBR);


            // At X offset 120: a top Y in [-70, 0) goes to the top-right corner, a bottom Y in (0,
            // 70] to bottom-right, and anything else moves right. All three return true.
            if (Math.Round(t.X) == 120)
            {
                if (Math.Round(t.Y) >= -70 && Math.Round(t.Y) < 0)
                {
                    ToTopRight();
                    return true;
                }
                if (Math.Round(b.Y) <= 70 && Math.Round(b.Y) > 0)
                {
                    ToBottomRight();
                    return true;
                }
                ToNormalRight();
                return true;
            }
            // For X offsets strictly between 0 and 70: a positive top Y goes bottom-right when the
            // bottom Y is in (0, 70), otherwise right. A top Y in (-70, 0) goes top-right. A top Y
            // of exactly 0 or at most -70 falls through to false.
            if (Math.Round(t.X) > 0 && Math.Round(t.X) < 70)
            {
                if (Math.Round(t.Y) > 0)
                {
                    if (Math.Round(b.Y) > 0 && Math.Round(b.Y) < 70)
                    {
                        ToBottomRight();
                        return true;
                    }
                    ToNormalRight();
                    return true;
                }
                else if (Math.Round(t.Y) < 0 && Math.Round(t.Y) > -70)
                {
                    ToTopRight();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 处理左方没有值，向左方展开
        /// </summary>
        private bool HandleLeft()
        {
            // Mirror of HandleRight against bigTL and bigBL, with X offset -120 as the exact case.
            // The bounds differ slightly: here -70 and a top Y of 0 are both included.
            var t = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigTL);
            var b = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigBL);

            if (Math.Round(t.X) == -120)
            {
                if (Math.Round(t.Y) >= -70 && Math.Round(t.Y) < 0)
                {
                    ToTopLeft();
                    return true;
                }
                if (Math.Round(b.Y) <= 70 && Math.Round(b.Y) > 0)
                {
                    ToBottomLeft();
                    return true;
                }
                ToNormalLeft();
                return true;
            }
            //左槽 不算 ，因为和右边一样
            if (Math.Round(t.X) < 0 && Math.Round(t.X) >= -70)
            {
                if (Math.Round(t.Y) >= 0)
                {
                    if (Math.Round(b.Y) > 0 && Math.Round(b.Y) <= 70)
                    {
                        ToBottomLeft();
                        return true;
                    }
                    ToNormalLeft();
                    return true;
                }
                else if (Math.Round(t.Y) < 0 && Math.Round(t.Y) >= -70)
                {
                    ToTopLeft();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///处理上方没有值，向上方展开
        /// </summary>
        private bool HandleUp()
        {
            // Uses the offset to topline. At a rounded Y of -120, it checks whether the top-right
            // or top-left target is within (0, 70] horizontally before moving straight up.
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), topline);
            if (Math.Round(p.Y) == -120)
            {

                var t = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigTR);
                if (t.X > 0 && t.X <= 70)
                {
                    ToTopRight();
                    return true;
                }
                var l = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bigTL);
                if (l.X > 0 && l.X <= 70)
                {
                    ToTopLeft();
                    return true;
                }
                ToNormalUp();

                return true;
            }
            else
            if (p.Y >= -70 && Math.Round(p.Y) < 0)
            {
                ToNormalUp();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 处理下方没有值，向下方展开
        /// </summary>
        private bool HandleDown()
        {
            // Uses the offset to bottomline. It moves down when that offset rounds to -170 or lies
            // strictly between -240 and -170, and returns false otherwise.
            var p = startlogogrid_Outer.TranslatePoint(new Point(0, 0), bottomline);
            if (Math.Round(p.Y) == -170)
            {
                ToNormalDown();
                return true;
            }
            else if (p.Y > -240 && p.Y < -170)
            {
                ToNormalDown();
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        private void outerLogoTp_TransitionEnd(object sender, RoutedEventArgs e)
        {
            // After a 0.5 delay, runs once per login because IsLogin is set at the end. It moves
            // the logo to the configured start location and points the batch list at another
            // region. Example: TopLeft moves the logo with ToTopLeft over KeyTimeD5 seconds and
            // sets BatchLocation to BottomRight.
            PrismAsyncHelper.DelayAction(new Action(() =>
            {
                if (ViewModel.IsLogin == false)
                {
                    switch (ViewModel.UserConfig.Location)
                    {
                        case Client.EntityModels.Enums.LocationEnum.Center:
                            ToCenter(TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds);
                            AdjustBatchListLocationBehavior.BatchLocation = BatchLocation.BottomLeft;
                            break;
                        case Client.EntityModels.Enums.LocationEnum.TopLeft:
                            ToTopLeft(TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds);
                            AdjustBatchListLocationBehavior.BatchLocation = BatchLocation.BottomRight;
                            break;
                        case Client.EntityModels.Enums.LocationEnum.TopRight:
                            ToTopRight(TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds);
                            AdjustBatchListLocationBehavior.BatchLocation = BatchLocation.BottomLeft;
                            break;
                        case Client.EntityModels.Enums.LocationEnum.BottomLeft:
                            ToBottomLeft(TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds);
                            AdjustBatchListLocationBehavior.BatchLocation = BatchLocation.TopRight;
                            break;
                        case Client.EntityModels.Enums.LocationEnum.BottomRight:
                            ToBottomRight(TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds);
                            AdjustBatchListLocationBehavior.BatchLocation = BatchLocation.TopLeft;
                            break;
                    }
                    // Runs for any location value. An unlisted one skips the move but still sets
                    // target, which is then null, and still marks the login done.
                    target = HandleFirstGuide();
                    ViewModel.IsLogin = true;
                }
            }), 0.5);

            // Both language borders are shown together, triggered by leftBR alone.
            if (leftBR.Visibility == Visibility.Collapsed)
            {
                rightBR.Visibility = leftBR.Visibility = Visibility.Visible;
            }
        }


        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Forwards straight to ViewModel.Test.
            ViewModel.Test();
        }

        /// <summary>
        /// 重启
        /// </summary>
        private void Restart()
        {
            // Shows the notice only during a translation, but RestartToStopTranslate is sent
            // either way.
            if (ViewModel.IsTranslating)
            {
                MessageBase.Info(LanguageManager.Lang.StringMsg_BackTransting);
            }
            MessageBase.Notify("RestartToStopTranslate");
            // Sets ViewProcess to BeforeLogin immediately, so the ToNormal_Completed attached
            // below takes its before-login branch.
            RestMDLogin();
            // When animations are zeroed, the reset runs after 0.1 and realigns MDLogo itself,
            // because Restart_Completed is not attached. Otherwise the reset waits 0.5 and the
            // storyboard's completion realigns the logo.
            if (TimeSpanManager.TimeManger.IsZero)
            {
                PrismAsyncHelper.DelayAction(new Action(() =>
                {
                    MDLogo.X = MDLogin.X + (loginGrid.ActualWidth - startlogogrid_Outer.ActualWidth) / 2 + translate.X;
                    MDLogo.Y = MDLogin.Y + (loginGrid.ActualHeight - startlogogrid_Outer.ActualHeight) / 2 + translate.Y;

                    ClearVars();
                    NewLoginUI();
                }), 0.1);
            }
            else
            {
                PrismAsyncHelper.DelayAction(new Action(() =>
                {
                    ClearVars();
                    NewLoginUI();
                }), 0.5);
            }

            var mv = ToLoginLocation(0.5);
            if ((mv != null))
            {
                mv.Completed += ToNormal_Completed;
                if (!TimeSpanManager.TimeManger.IsZero)
                    mv.Completed += Restart_Completed;
                mv.Begin(startlogogrid_Outer);
            }
            // Made clickable now. ToNormal_Completed later turns it off again, because ViewProcess
            // is then BeforeLogin.
            startlogogrid_Outer.IsHitTestVisible = true;
            // Clears both pair codes at once with a chained assignment.
            CacheService.Current.AddPairSourceCode = CacheService.Current.AddPairTargetCode = null;
        }

        private void NewLoginUI()
        {
            // Replaces every UI model with a fresh instance. The Singapore start logo matches the
            // topbr choice made in Login_Loaded.
            ViewModel.MenuModel = new UINoneModel();
            if (CountryBase.CountryRegion == CountryRegion.Singapore)
            {
                ViewModel.StartLogoModel = new UIFireSGLogoModel();
            }
            else
            {
                ViewModel.StartLogoModel = new UIFireLogoModel();
            }
            ViewModel.LoginInputModel = new LoginInputUIModel();
            ViewModel.LeftGridModel = new UILeftGridModel();
            ViewModel.TopGridModel = new UITopGridModel();
        }

        private void ClearVars()
        {
            // Resets the view-model flags and puts ViewProcess back to BeforeLogin. The two
            // end-command flags are set to opposite values.
            ViewModel.IsHasFile = false;
            ViewModel.ToPreLogin = false;
            ViewModel.canRightEndCommand = false;
            ViewModel.canLeftEndCommand = true;
            CacheService.Current.ViewProcess = CurrentViewProcess.BeforeLogin;
        }

        private void Restart_Completed(object sender, EventArgs e)
        {
            // Same centring formula as MDLogin_Dragging, applied once the logo has reached the
            // login location.
            MDLogo.X = MDLogin.X + (loginGrid.ActualWidth - startlogogrid_Outer.ActualWidth) / 2 + translate.X;
            MDLogo.Y = MDLogin.Y + (loginGrid.ActualHeight - startlogogrid_Outer.ActualHeight) / 2 + translate.Y;
        }

        private void UpdateLocation()
        {
            // Stores the logo's screen-space top-left and its size in the static
            // AnimationHelper.rec.
            var p = startlogogrid_Outer.PointToScreen(new Point());
            AnimationHelper.rec = new AnimationHelper.PointCls() { X = p.X, Y = p.Y, W = startlogogrid_Outer.ActualWidth, H = startlogogrid_Outer.ActualHeight };
        }

        public List<Client.MapModels.StyleToColor> Themes { get; set; }

        /// <summary>
        /// Sets IsZero in both the cache and the time manager, then loads GenericV2.xaml and points
        /// the TimeSpanManager resource's Unit.Source at Normal.xaml.
        /// </summary>
        private void ChangeTimeSpan(bool isZero)
        {
            CacheService.Current.IsZero = isZero;
            TimeSpanManager.TimeManger.IsZero = isZero;
            var rd = Application.LoadComponent(new Uri("/Client.Controls;component/Themes/GenericV2.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;
            var ds = rd["TimeSpanManager"] as TimeSpanManager;
            ds.Unit.Source = new Uri("/Client.Controls;component/Themes/TimeSpanManager/Normal.xaml", UriKind.RelativeOrAbsolute);
        }

        private void br_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the clicked element's DataContext as the parameter of the left-language
            // command.
            ViewModel.ChangeLeftLangCommand.Execute((sender as FrameworkElement).DataContext);
        }

        private void br_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Same as above for the right-language command.
            ViewModel.ChangeRightLangCommand.Execute((sender as FrameworkElement).DataContext);
        }

        public void HandleIsOverOnMenu(object isOverMenu)
        {
            // Only a value whose string form is exactly "true" counts. Anything else goes to the
            // hit test, where a pointer over leftBR or rightBR still keeps the menu marked as
            // hovered.
            if ((isOverMenu.ToString() == "true"))
            {
                ViewModel.IsOverOnMenu = true;
            }
            else
            {
                if (HitTestHelper.IsMouseIn(leftBR) || HitTestHelper.IsMouseIn(rightBR))
                {
                    ViewModel.IsOverOnMenu = true;
                }
                else
                {
                    ViewModel.IsOverOnMenu = false;
                }
            }
        }

        private void Border_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Writes only when the value is false, so frequent drag-over events do not keep
            // assigning the same value.
            if (ViewModel.IsOverOnMenu == false)
                ViewModel.IsOverOnMenu = true;
        }

        private void Border_DragOver(object sender, DragEventArgs e)
        {
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            // Leaving the drop area clears the hover state, and the throttled stream then passes
            // it to HandledOverOnMenu.
            ViewModel.IsOverOnMenu = false;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
        }
        private void DemoFile_Completed(object sender, EventArgs e)
        {
        }

        private void root_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Needs direct children of sender named "arrow" and "polygon". First throws if either is
        /// missing.
        /// </summary>
        private Storyboard HandleShowDemoGuide(Grid sender, Action Complete = null)
        {
            Storyboard sb = new Storyboard();
            var arrow = sender.Children.Cast<FrameworkElement>().ToList().First(T => T.Name == "arrow");
            var polygon = sender.Children.Cast<FrameworkElement>().ToList().First(T => T.Name == "polygon");

            // The string lists are key-frame specifications in the format
            // AnimationHelper.BuildDoubleAnimationUsingKeyFrames reads. Each element gets separate
            // X and Y scale animations.
            var doubleAnimationUsingKeyFramesarrowX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", arrow, new List<string> { "0,0", "0.3,1" });
            var doubleAnimationUsingKeyFramesarrowY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", arrow, new List<string> { "0,0", "0.3,1" });

            var doubleAnimationUsingKeyFramespolygonX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", polygon, new List<string> { "0,0", "0.3,0", "0.5,1", "1.5,1" });
            var doubleAnimationUsingKeyFramespolygonY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", polygon, new List<string> { "0,0", "0.3,0", "0.5,1", "1.5,1" });

            sb.Children.Add(doubleAnimationUsingKeyFramesarrowX);
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowY);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonX);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonY);
            // Complete is optional and runs when all four animations have finished.
            sb.Completed += (Sen, ar) =>
            {
                Complete?.Invoke();
            };

            return sb;
        }
        /// <summary>
        /// Same scale animation on arrow0 and polygon0. When it ends, source2 travels to target.
        /// After that trip, Complete is attached to the Storyboard argument, so it fires only if
        /// that storyboard completes later.
        /// </summary>
        private Storyboard HandleShowDemoGuide2(FrameworkElement source1, FrameworkElement source2, FrameworkElement target, Storyboard Storyboard, Action Complete = null)
        {
            Storyboard sb = new Storyboard();
            var arrow = arrow0;
            var polygon = polygon0;

            var doubleAnimationUsingKeyFramesarrowX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", arrow, new List<string> { "0,0", "0.3,1" });
            var doubleAnimationUsingKeyFramesarrowY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", arrow, new List<string> { "0,0", "0.3,1" });

            var doubleAnimationUsingKeyFramespolygonX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", polygon, new List<string> { "0,0", "0.3,0", "0.5,1", "1.5,1" });
            var doubleAnimationUsingKeyFramespolygonY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", polygon, new List<string> { "0,0", "0.3,0", "0.5,1", "1.5,1" });

            sb.Children.Add(doubleAnimationUsingKeyFramesarrowX);
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowY);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonX);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonY);
            sb.Completed += (Sen, ar) =>
            {
                var st = AnimationHelper.GetToTargetElementPath(source2, target, demoGrid2);

                st.Completed += (bb, rr) =>
                {
                    Storyboard.Completed += (aa, ss) =>
                    {
                        Complete?.Invoke();
                    };
                };
                if ((st != null))
                    st.Begin(source2);
            };
            return sb;
        }


        /// <summary>
        /// Builds the four scale animations for hiding but does not start them; the caller must
        /// call Begin.
        /// </summary>
        private Storyboard HandleHideDemoGuide(Grid sender, FrameworkElement target)
        {
            Storyboard sb = new Storyboard();
            var arrow = sender.Children.Cast<FrameworkElement>().ToList().First(T => T.Name == "arrow");
            var polygon = sender.Children.Cast<FrameworkElement>().ToList().First(T => T.Name == "polygon");

            var doubleAnimationUsingKeyFramesarrowX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", arrow, new List<string> { "0,0", "3,0" });
            var doubleAnimationUsingKeyFramesarrowY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", arrow, new List<string> { "0,0", "3,0" });

            var doubleAnimationUsingKeyFramespolygonX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", polygon, new List<string> { "0,0", "3,0" });
            var doubleAnimationUsingKeyFramespolygonY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", polygon, new List<string> { "0,0", "3,0" });

            sb.Children.Add(doubleAnimationUsingKeyFramesarrowX);
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowY);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonX);
            sb.Children.Add(doubleAnimationUsingKeyFramespolygonY);
            return sb;
        }

        /// <summary>
        /// Places the callout for the configured location and returns the element the guide should
        /// point at. Example: TopRight puts the callout at top-right, shifted (-75, 75), and
        /// returns centerTR. Only Center also moves demoGrid. Any other value returns null.
        /// </summary>
        private FrameworkElement HandleFirstGuide()
        {
            FrameworkElement res = null;
            switch (ViewModel.UserConfig.Location)
            {
                case Client.EntityModels.Enums.LocationEnum.Center:
                    callout.VerticalAlignment = VerticalAlignment.Center;
                    callout.HorizontalAlignment = HorizontalAlignment.Center;

                    callTrans.X = 0;
                    callTrans.Y = -90;

                    demoGrid.VerticalAlignment = VerticalAlignment.Top;
                    demoGrid.HorizontalAlignment = HorizontalAlignment.Left;
                    transGrid.X = 75;
                    transGrid.Y = 75;
                    res = centerCenter;
                    break;
                case Client.EntityModels.Enums.LocationEnum.TopLeft:
                    callout.VerticalAlignment = VerticalAlignment.Top;
                    callout.HorizontalAlignment = HorizontalAlignment.Left;

                    callTrans.X = 75;
                    callTrans.Y = 75;

                    res = centerTL;
                    break;
                case Client.EntityModels.Enums.LocationEnum.TopRight:
                    callout.VerticalAlignment = VerticalAlignment.Top;
                    callout.HorizontalAlignment = HorizontalAlignment.Right;

                    callTrans.X = -75;
                    callTrans.Y = 75;
                    res = centerTR;
                    break;
                case Client.EntityModels.Enums.LocationEnum.BottomLeft:
                    callout.VerticalAlignment = VerticalAlignment.Bottom;
                    callout.HorizontalAlignment = HorizontalAlignment.Left;

                    callTrans.X = 75;
                    callTrans.Y = -265;
                    res = centerBL;
                    break;
                case Client.EntityModels.Enums.LocationEnum.BottomRight:
                    callout.VerticalAlignment = VerticalAlignment.Bottom;
                    callout.HorizontalAlignment = HorizontalAlignment.Right;

                    callTrans.X = -75;
                    callTrans.Y = -265;
                    res = centerBR;
                    break;
            }

            return res;
        }

        /// <summary>
        /// 演示动画完成后这里为输出结果
        /// </summary>
        private void Sb_Completed(object sender, EventArgs e)
        {
            (this.Resources["CallOutSb"] as Storyboard).Begin();

        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            // Replays the guide on demand.
            ShowGuideDemoRepeat();
        }

        private void ShowGuideDemoRepeat()
        {
            // Clears the stop flag before starting, so a new cycle loops again after an earlier
            // HideDemoGuide.
            stopRepeatGiude = false;
            // A stopped cycle clears GRLocation and GRFile. The snapshots CaculateMove saved are
            // put back here, and on the first run Containers is still null, so this is skipped.
            if (Containers != null && GRLocation.Children.Count == 0)
            {
                Containers.ForEach(T => GRLocation.Children.Add(T));
                Elements.ForEach(T => GRFile.Children.Add(T));
            }
            var Storyboard = this.Resources["ShowDemoGuide"] as Storyboard;
            // When ShowDemoGuide ends: a language code starting with "ko" widens the callout to
            // 325, the mask appears, and the arrow loop starts.
            StoryBoardHelper.CompletedAction(Storyboard, () =>
            {
                if ((CacheService.Current.SepicalLang.ToLower()).StartsWith("ko"))
                {
                    callout.Width = 325;
                }
                maskGuide.Visibility = Visibility.Visible;
                (this.Resources["CallOutSb"] as Storyboard).Begin();
                RepeatMove();
            });
            Storyboard.Begin();

        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            HideDemoGuide();
        }

        /// <summary>
        /// Checked only at the end of each CaculateMove cycle, so stopping takes effect after the
        /// current cycle finishes.
        /// </summary>
        private bool stopRepeatGiude;

        private void HideDemoGuide()
        {
            // Sets the stop flag and hides the mask right away, then plays HideDemoGuide, whose
            // completion makes the logo clickable again.
            stopRepeatGiude = true;
            maskGuide.Visibility = Visibility.Collapsed;
            var Storyboard = this.Resources["HideDemoGuide"] as Storyboard;

            Storyboard.Completed += HideDemoGuide_Completed;
            if (Storyboard == null) return;
            Storyboard.Begin();
        }

        private void HideDemoGuide_Completed(object sender, EventArgs e)
        {
            this.startlogogrid_Outer.IsHitTestVisible = true;
        }

        private void demoMask_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Behaves exactly like the hide button.
            this.Button_Click_5(null, null);
        }

        /// <summary>
        /// Snapshots of GRLocation and GRFile children taken by CaculateMove. Elements[i] travels
        /// with Containers[i], so both lists must keep the same order.
        /// </summary>
        List<Grid> Containers;
        List<Grid> Elements;

        /// <summary>
        /// Static, so it is shared by every Login instance. It holds the index where the last cycle
        /// ended, and the next cycle must start elsewhere. The initial -1 accepts any first index.
        /// </summary>
        private static int SBINT = -1;

        private void File_Drop(object sender, DragEventArgs e)
        {
            // A new drop is refused while a translation is running.
            if (ViewModel.IsTranslating)
            {
                MessageBase.Info(LanguageManager.Lang.StringMsg_Translating);
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Each path is wrapped in a FileInfo, and a constructor failure becomes null. If
                // any entry is null, the whole drop is rejected.
                var files = ((Array)e.Data.GetData(DataFormats.FileDrop)).Cast<string>().Select(str => { try { return new FileInfo(str); } catch { return null; } }).ToList();
                if (files.Count != files.Where(x => x != null).Count())
                {
                    MessageBase.Info(LanguageManager.Lang.StringCode_ContainsBadFiles);
                    return;
                }

                // Collects supported dropped files plus supported files anywhere under dropped
                // folders, then Distinct removes duplicates. Example: dropping a folder and a file
                // inside it together lists that file once.
                var filePaths = (files.Where(@file => Core.ClientService.DataContract.FileValidate.ValidateFileForTranslate(@file.FullName)).Select(t => t.FullName)
                        .Concat(files.Where(@file => (@file.Attributes & FileAttributes.Directory) == FileAttributes.Directory).ToList().SelectMany(@file => Directory.GetFiles(@file.FullName, "*.*", SearchOption.AllDirectories).Where(X => Core.ClientService.DataContract.FileValidate.ValidateFileForTranslate(X)).Select(X => X)))).ToList().Distinct().ToList();

                // If nothing supported remains, the drop ends with no message.
                if (filePaths.Any())
                {
                    if (filePaths.Count > 1)
                    {
                        // More than one file goes to batch handling. If any file is 0 bytes, the
                        // user must confirm first, and cancelling does nothing.
                        if (filePaths.Any(X => ((new FileInfo(X)).Length == 0)))
                        {
                            MessageBase.Confirm(LanguageManager.Lang.StringCode_BatchTipsNullFileInclude, () =>
                            {
                                HandleBatchFiles(filePaths);
                            }, () => { });
                        }
                        else
                        {
                            HandleBatchFiles(filePaths);
                        }
                    }
                    else
                    {
                        // A single file clears the batch flag before any of the checks below.
                        CacheService.Current.IsBatchTranslate = false;
                        var fileName = filePaths.Single();

                        if (fileName.LastIndexOf('.') == -1)
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_NotSupportFileType);

                            ViewModel.IsOverOnMenu = false;
                            return;
                        }

                        // Example: "C:\docs\report.DOCX" gives fileType "docx" and shortFileName
                        // "\report.DOCX". The leading backslash does not affect Path.GetExtension
                        // below.
                        var fileType = fileName.Substring(fileName.LastIndexOf('.')).ToLower().TrimStart('.');

                        var shortFileName = fileName.Substring(fileName.LastIndexOf('\\')).TrimEnd('\\');

                        if (!(Core.ClientService.DataContract.FileValidate.ValidateFileForTranslate(fileName)))
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_NotSupportFileType);

                            ViewModel.IsOverOnMenu = false;
                            return;
                        }

                        var fileInfo = new FileInfo(fileName);

                        // Read once here. If the key is missing or unreadable, the 20 MiB limit
                        // applies.
                        bool TranslateLarge = GetTranslateLarge();

                        // Empty files are rejected with their own message before any mode checks.
                        if (fileInfo.Length == 0)
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_DropNullFile);

                            ViewModel.IsOverOnMenu = false;
                            return;
                        }

                        // The two cross-page bilingual modes accept only ppt, pptx, xls and xlsx
                        // without a prompt. Other types need confirmation, and the same steps then
                        // run inside the callback. The return means the code after this block
                        // never runs for these types.
                        if (CacheService.Current.DoubleLangEnum == DoubleLangEnum.CrossPageAndDestinationFirst || CacheService.Current.DoubleLangEnum == DoubleLangEnum.CrossPageAndSourceFirst)
                        {
                            if (fileType.ToLower() != "ppt" && fileType.ToLower() != "pptx" && fileType.ToLower() != "xls" && fileType.ToLower() != "xlsx")
                            {
                                MessageBase.Confirm(string.Format(LanguageManager.Lang.StringLabel_DoubleLangWarningWithNotSupport, GetEBilingualTypeString(), fileType), () =>
                                {
                                    // Shift is read when the user confirms, not when the file was
                                    // dropped.
                                    var shiftDown = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
                                    CacheService.Current.TranslateSelectFileType = Core.Model.TgtFileTypeForPdfOrImage.No;
                                    CacheService.Current.IsPDF = Path.GetExtension(shortFileName).ToLower() == ".pdf";
                                    CacheService.Current.IsIMG = isImage(Path.GetExtension(shortFileName));
                                    var isCanSplit = canSplit(Path.GetExtension(shortFileName));
                                    Log.Info("Extension->" + Path.GetExtension(shortFileName) + ",CanSplit->" + isCanSplit);
                                    if (shiftDown && (isCanSplit || CacheService.Current.IsIMG))
                                    {
                                        ViewModel.IsOverOnMenu = false;
                                        HandleSepicelTrans(fileName, fileType, shortFileName);
                                        return;
                                    }

                                    // Example: 26,214,400 bytes / 1,048,576 = 25 MiB, which is
                                    // over 20 and rejected unless TranslateLarge is set. Exactly
                                    // 20 MiB passes.
                                    if (!TranslateLarge && (decimal)fileInfo.Length / 1048576 > 20)
                                    {
                                        MessageBase.Info(LanguageManager.Lang.StringMsg_DropLargeFile);

                                        ViewModel.IsOverOnMenu = false;
                                        return;
                                    }
                                    HandleTrans(fileName, fileType, shortFileName);
                                }, null);
                                return;
                            }
                        }

                        // Holding Shift at drop time sends doc, docx, pdf and image files to the
                        // split/type dialog. This skips the size check here, and
                        // HandleSepicelTrans applies it later only when no split is chosen.
                        var de = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
                        // Resets the chosen target type to No, so only the dialog path can pick a
                        // different one.
                        CacheService.Current.TranslateSelectFileType = Core.Model.TgtFileTypeForPdfOrImage.No;
                        CacheService.Current.IsPDF = Path.GetExtension(shortFileName).ToLower() == ".pdf";
                        CacheService.Current.IsIMG = isImage(Path.GetExtension(shortFileName));
                        var isCanSplit2 = canSplit(Path.GetExtension(shortFileName));
                        Log.Info("Extension->" + Path.GetExtension(shortFileName) + ",CanSplit->" + isCanSplit2);
                        if (de && (isCanSplit2 || CacheService.Current.IsIMG))
                        {
                            ViewModel.IsOverOnMenu = false;
                            HandleSepicelTrans(fileName, fileType, shortFileName);
                            return;
                        }

                        if (!TranslateLarge && (decimal)fileInfo.Length / 1048576 > 20)
                        {
                            MessageBase.Info(LanguageManager.Lang.StringMsg_DropLargeFile);

                            ViewModel.IsOverOnMenu = false;
                            return;
                        }
                        HandleTrans(fileName, fileType, shortFileName);
                    }
                }
            }
        }

        private string GetEBilingualTypeString()
        {
            // Maps each bilingual mode to its localized label for the warning text. Unlisted
            // values fall back to the None label.
            switch (CacheService.Current.DoubleLangEnum)
            {
                case DoubleLangEnum.None:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeNone;
                case DoubleLangEnum.CrossParagraphAndSourceFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndSourceFirst;
                case DoubleLangEnum.CrossParagraphAndDestinationFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst;
                case DoubleLangEnum.CrossSentenceAndSourceFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossSentenceAndSourceFirst;
                case DoubleLangEnum.CrossSentenceAndDestinationFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossSentenceAndDestinationFirst;
                case DoubleLangEnum.CrossPageAndSourceFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndSourceFirst;
                case DoubleLangEnum.CrossPageAndDestinationFirst:
                    return LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndDestinationFirst;
            }
            return LanguageManager.Lang.StringMenu_EBilingualTypeNone;
        }

        private void HandleBatchFiles(List<string> files)
        {
            // BatchMaxCount comes from app settings. If it is missing or not an integer, the batch
            // stops with a message before IsBatchTranslate is set.
            string maxCount = System.Configuration.ConfigurationManager.AppSettings["BatchMaxCount"];
            int batchcount = 0;
            if (!int.TryParse(maxCount, out batchcount))
            {
                MessageBase.Info("BatchMaxCount Error!");
                return;
            }

            CacheService.Current.IsBatchTranslate = true;

            // When the stored flag is false, the tips dialog appears. OK starts the batch, and the
            // checkbox callback stores the user's choice for next time. When the flag is true, the
            // batch starts directly.
            var b = ViewModel.LocalClientService.GetIsShowBatchTips();
            if (!b)
            {
                MessageBase.Info(string.Format(LanguageManager.Lang.StringCode_BatchTipsHeader, batchcount, LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndSourceFirst, LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndDestinationFirst), () =>
                {
                    // Take keeps files in list order up to the limit. Example: 50 files with a
                    // limit of 30 sends the first 30.
                    HandleBatchTrans(files.Take(batchcount).ToArray());
                }, MessageType.OkCancel, (bo) =>
                {
                    ViewModel.LocalClientService.SetIsShowBatchTips(bo);
                }, b);
            }
            else
            {
                HandleBatchTrans(files.Take(batchcount).ToArray());
            }
        }

        private static bool GetTranslateLarge()
        {
            // A missing key gives null, which bool.Parse rejects, and a non-boolean string throws
            // too. Both land in the catch and yield false.
            bool TranslateLarge = false;
            try
            {
                TranslateLarge = bool.Parse(System.Configuration.ConfigurationManager.AppSettings["TranslateLarge"]);
            }
            catch
            {
                return false;
            }

            return TranslateLarge;
        }

        /// <summary>
        /// 支持特殊类型处理
        /// </summary>
        private void HandleSepicelTrans(string fileName, string fileType, string shortFileName)
        {
            var title = LanguageManager.Lang.StringMsg_PleaseWait;

            // Opens the selection dialog and continues only if the user confirms. Cancelling ends
            // the flow without translating.
            ViewModel.CallSelectTransTypeRequest.Raise(
               new CallBackNotification { Title = title, Content = new SelectPdfToTypeViewModel(), MessageTag = "SelectPdf" }, r =>
               {
                   if (r.Confirmed == true)
                   {
                       if (r.CallBackItems != null)
                       {
                           // One returned item is either a file-type choice, which also clears
                           // SplitPages, or a page count. With a page count alone, the target type
                           // stays at the No value File_Drop set.
                           if (r.CallBackItems.Count() == 1)
                           {
                               /// 自动转换类型，保持docx与原文件一致
                               if (r.CallBackItems.ToList()[0] is KeyValueModel<int, FileTypeV2Model>)
                               {
                                   var kvm = r.CallBackItems.ToList()[0] as KeyValueModel<int, FileTypeV2Model>;
                                   CacheService.Current.TranslateSelectFileType = kvm.Value.FileType;
                                   CacheService.Current.SplitPages = null;
                               }
                               else if (r.CallBackItems.ToList()[0] is int)
                               {
                                   CacheService.Current.SplitPages = (int)r.CallBackItems.ToList()[0];
                               }


                           }
                           else if (r.CallBackItems.Count() == 2)
                           {
                               var kvm = r.CallBackItems.ToList()[0] as KeyValueModel<int, FileTypeV2Model>;
                               CacheService.Current.TranslateSelectFileType = kvm.Value.FileType;
                               CacheService.Current.SplitPages = CacheService.Current.SplitPages = (int)r.CallBackItems.ToList()[1];
                           }
                       }

                       // A page count of 0 is treated as no split.
                       if (CacheService.Current.SplitPages == 0)
                       {
                           CacheService.Current.SplitPages = null;
                       }

                       // Without a split, the 20 MiB limit applies here, using the same rule as
                       // File_Drop.
                       if (CacheService.Current.SplitPages == null)
                       {
                           FileInfo fileInfo = new FileInfo(fileName);

                           if (!GetTranslateLarge() && (decimal)fileInfo.Length / 1048576 > 20)
                           {
                               MessageBase.Info(LanguageManager.Lang.StringMsg_DropLargeFile);
                               ViewModel.IsOverOnMenu = false;
                               return;
                           }
                       }

                       HandleTrans(fileName, fileType, shortFileName);
                   }
               }
           );
        }

        private bool canSplit(string name)
        {
            // Case-insensitive match against the three extensions, including the leading dot.
            return new List<string> { ".doc", ".docx", ".pdf" }.Any(T => string.Equals(T, name, StringComparison.OrdinalIgnoreCase));
        }

        private bool isImage(string name)
        {
            // The mixed-case list still matches ".jpg" or ".JPG", because the comparison ignores
            // case.
            return new List<string> { ".Jpg", ".Jpeg", ".Png", ".Gif", ".Bmp" ,".Tif" ,".Jfif" ,".Tiff",".Jp2" }.Any(T => string.Equals(T, name, StringComparison.OrdinalIgnoreCase));
        }

        private void HandleTrans(string fileName, string fileType, string shortFileName)
        {
            var transPath = LocalClientService.GetDicStrsTableData("TranslatePath");
            // Needs a flag marked as source, and also one marked as target unless IsOffVersion is
            // set, which forces "zs". Each code must parse as a LanguageType name when the message
            // is built.
            var source = CacheService.Current.Flags.FirstOrDefault(T => T.IsSourceLang).LangCode;
            var target = CacheService.Current.IsOffVersion ? "zs" : CacheService.Current.Flags.FirstOrDefault(T => T.IsTargetLang).LangCode;
            var sourceTargetCode = source + "_" + target;
            sourceTargetCode = sourceTargetCode.ToLower();

            {
                /// 修改为文件弹出来后即开始计算翻译;
                Log.Debug("HandleTransFile!-> 01");
                // The last submitted paths are kept in fields.
                SourcePath = fileName;
                TargetPath = transPath;

                // Sends the tuple (source file, output folder, source language, target language)
                // to whatever handles StartTranslate.
                MessageBase.NotifyObject("StartTranslate", (SourcePath, TargetPath, (Core.Model.LanguageType)Enum.Parse(typeof(Core.Model.LanguageType), source), (Core.Model.LanguageType)Enum.Parse(typeof(Core.Model.LanguageType), target)));
            }
        }

        private string SourcePath;
        private string TargetPath;

        private void HandleBatchTrans(string[] files)
        {
            // Blocks until the user config task completes.
            var userconfig = ViewModel.LocalClientService.GetUserConfig().Result;
            var source = CacheService.Current.Flags.FirstOrDefault(T => T.IsSourceLang).LangCode;
            var target = CacheService.Current.IsOffVersion ? "zs" : CacheService.Current.Flags.FirstOrDefault(T => T.IsTargetLang).LangCode;
            // Language codes are resolved as in HandleTrans. StartBatchTranslate goes out before
            // BeginBatchFiles, with the same file array in both.
            MessageBase.NotifyObject("StartBatchTranslate", (files, (Core.Model.LanguageType)Enum.Parse(typeof(Core.Model.LanguageType), source), (Core.Model.LanguageType)Enum.Parse(typeof(Core.Model.LanguageType), target)));
            MessageBase.NotifyObject("BeginBatchFiles", files);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // This button always turns animations off.
            HandleAniEnable(false);
        }

        private void HandleAniEnable(bool isEnable)
        {
            // Disabling animations sets IsZero, which shortens the path animations to 0.05 s.
            // HandleRepeatAni then makes Login_Loaded's receiver reapply the looping storyboards.
            ChangeTimeSpan(!isEnable);
            MessageBase.Notify("HandleRepeatAni");
        }


        private void RestMDLogin()
        {
            // Centres the login grid in the host window. Example: a 1000×700 window with a 400×300
            // grid puts MDLogin at (300, 200). It also returns ViewProcess to BeforeLogin and
            // resets the icon type.
            var w = Window.GetWindow(this).ActualWidth;
            var h = Window.GetWindow(this).ActualHeight;
            MDLogin.X = ((w - loginGrid.Width) / 2);
            MDLogin.Y = ((h - loginGrid.Height) / 2);
            CacheService.Current.ViewProcess = CurrentViewProcess.BeforeLogin;
            loginGrid.IsHitTestVisible = true;
            CacheService.Current.IconType = IconType.Orange;

        }

        public void MakeExpand()
        {
            // If the left list is expanded, it scales up, notifies and returns, leaving the right
            // list untouched. Otherwise the left list collapses and the right list is handled.
            // When neither is expanded, MainMenuLangCollapsed is sent twice. ExpandLang is only
            // ever set to true here.
            if (ViewModel.IsExpandLeft)
            {
                CacheService.Current.ExpandLang = true;
                leftBR.ExpandScaleStoryboard(1).Begin();
                MessageBase.Notify("MainMenuLangExpand");
                return;
            }
            else
            {
                leftBR.ExpandScaleStoryboard(0).Begin();
                MessageBase.Notify("MainMenuLangCollapsed");
            }

            if (ViewModel.IsExpandRight)
            {
                CacheService.Current.ExpandLang = true;
                rightBR.ExpandScaleStoryboard(1).Begin();
                MessageBase.Notify("MainMenuLangExpand");
            }
            else
            {
                rightBR.ExpandScaleStoryboard(0).Begin();
                MessageBase.Notify("MainMenuLangCollapsed");
            }
        }

        /// <summary>
        /// Set after the first full arrow cycle. maskGuide clicks hide the guide only after that,
        /// while demoMask clicks hide it at any time.
        /// </summary>
        private bool hasRepeatOneGuide = false;

        private void RepeatMove()
        {
            CaculateMove();
        }

        /// <summary>
        /// Scales polygon0 in X and Y, then calls Complete, which must not be null.
        /// </summary>
        private void ShowHit(Action Complete)
        {
            var sb = new Storyboard();
            var arrow = arrow0;
            var polygon = polygon0;
            var doubleAnimationUsingKeyFramesarrowX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", polygon, new List<string> { "0,0", "0.3,1", "1,1" });
            var doubleAnimationUsingKeyFramesarrowY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", polygon, new List<string> { "0,0", "0.3,1", "1,1" });
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowX);
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowY);
            StoryBoardHelper.CompletedAction(sb, () =>
            {
                Complete.Invoke();
            });
            sb.Begin();
        }

        /// <summary>
        /// Scales polygon0 with its own key frames, then calls Complete, which must not be null.
        /// </summary>
        private void HideHit(Action Complete)
        {
            var sb = new Storyboard();
            var arrow = arrow0;
            var polygon = polygon0;
            var doubleAnimationUsingKeyFramesarrowX = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)", polygon, new List<string> { "0.3,0", "0,1" });
            var doubleAnimationUsingKeyFramesarrowY = AnimationHelper.BuildDoubleAnimationUsingKeyFrames("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)", polygon, new List<string> { "0.3,0", "0,1" });
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowX);
            sb.Children.Add(doubleAnimationUsingKeyFramesarrowY);
            StoryBoardHelper.CompletedAction(sb, () =>
            {
                Complete.Invoke();
            });
            sb.Begin();
        }

        private void maskGuide_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Ignored until one guide cycle has completed.
            if (hasRepeatOneGuide)
            {
                HideDemoGuide();
            }
        }

        private void callout_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private async void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Runs on a thread pool thread. For the "opentransPath" and "openexportPath" menus,
            // each item is flagged by whether the file named before the first '|' in its Tag
            // exists. Example: a Tag "C:\out\a.docx|x" checks C:\out\a.docx. The last item is
            // always marked as existing.
            await Task.Run(() =>
            {
                var menu = ViewModel.Menus.FirstOrDefault(T => T.Tag.ToString() == "opentransPath");
                var menu2 = ViewModel.Menus.FirstOrDefault(T => T.Tag.ToString() == "openexportPath");
                if (menu != null)
                {
                    if (menu.Items != null)
                    {
                        menu.Items.Where(t => !File.Exists(t.Tag.ToString().Split('|')[0])).ToList().ForEach(t => t.IsNotTargetExists = true);
                        menu.Items.Where(t => File.Exists(t.Tag.ToString().Split('|')[0])).ToList().ForEach(t => t.IsNotTargetExists = false);
                        menu.Items.Last().IsNotTargetExists = false;
                    }
                }

                if (menu2 != null)
                {
                    if (menu2.Items != null)
                    {
                        menu2.Items.Where(t => !File.Exists(t.Tag.ToString().Split('|')[0])).ToList().ForEach(t => t.IsNotTargetExists = true);
                        menu2.Items.Where(t => File.Exists(t.Tag.ToString().Split('|')[0])).ToList().ForEach(t => t.IsNotTargetExists = false);
                        menu2.Items.Last().IsNotTargetExists = false;
                    }
                }
            });


        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            var c = CountryBase.CountryRegion;

        }

        private void BorderEx_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
        }

        private void ShowSplit_Completed(object sender, EventArgs e)
        {
            // Clears the split-info flag once its storyboard ends.
            this.ViewModel.ShowSplitTranslatedInfo = false;
        }

        private void WrapPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Caps the panel at 200 wide when DomainType equals the CollegeBase name.
            if (CacheService.Current.DomainType == Core.Model.DomainType.CollegeBase.ToString())
            {
                (sender as WrapPanel).MaxWidth = 200;
            }
        }

        private void OpenFileClick(object sender, RoutedEventArgs e)
        {
            // Forwards to the view model's OpenTransFile.
            this.ViewModel.OpenTransFile();
        }

        private void OpenDirClick(object sender, RoutedEventArgs e)
        {
            // Forwards to the view model's OpenTransDir.
            this.ViewModel.OpenTransDir();
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("!");
        }

        private void CaculateMove()
        {
            // Each cycle takes new snapshots of both panels, which ShowGuideDemoRepeat later
            // restores. At least four containers are needed, because Indexs[3] is read.
            Containers = GRLocation.Children.Cast<Grid>().ToList();
            Elements = GRFile.Children.Cast<Grid>().ToList();
            var random = new Random();

            var count = Containers.Count;
            var Indexs = new List<int>();
            RamdomIndex(random, count, Indexs);
            // Reshuffles until the first index differs from where the last cycle ended, so the
            // arrow never starts where it stopped.
            while (SBINT == Indexs[0])
            {
                Indexs = new List<int>();
                RamdomIndex(random, count, Indexs);
            }

            var storybarords = new List<Storyboard>();
            var Info = String.Join(",", Indexs.Select(t => t.ToString()));

            if (SBINT == Indexs[0])
            {
                MessageBox.Show("SBINT == Indexs[0]");
                return;
            }

            // The arrow visits the containers at the first four shuffled indices in turn. Example:
            // five containers, SBINT 2, and the permutation [4,1,3,0,2] send the arrow to
            // containers 4, 1, 3 and 0.
            StoryBoardHelper.CompletedAction(AnimationHelper.GetToTargetElementPath(arrowGrid, Containers[Indexs[0]], demoGrid2), () =>
            {
                StoryBoardHelper.CompletedAction(AnimationHelper.GetToTargetElementPath(arrowGrid, Containers[Indexs[1]], demoGrid2), () =>
                {
                    StoryBoardHelper.CompletedAction(AnimationHelper.GetToTargetElementPath(arrowGrid, Containers[Indexs[2]], demoGrid2), () =>
                    {
                        StoryBoardHelper.CompletedAction(AnimationHelper.GetToTargetElementPath(arrowGrid, Containers[Indexs[3]], demoGrid2), () =>
                        {
                            // After the fourth stop, the hint scales in. The arrow and the element
                            // paired with the last container then travel together to the guide
                            // target.
                            ShowHit(() =>
                            {
                                AnimationHelper.GetToTargetElementPath(arrowGrid, target, demoGrid2).Begin(arrowGrid);
                                var s = AnimationHelper.GetToTargetElementPath(Elements[Indexs[3]], target, demoGrid2);

                                s.Completed += (la, st) =>
                                {
                                    HideHit(() =>
                                    {
                                        // Once the element arrives and the hint has scaled out,
                                        // the element returns to its container after a delay of 2,
                                        // and the arrow follows.
                                        PrismAsyncHelper.DelayAction(new Action(() =>
                                        {
                                            AnimationHelper.GetToTargetElementPath(Elements[Indexs[3]], Containers[Indexs[3]], demoGrid2).Begin(Elements[Indexs[3]]);
                                            var t = AnimationHelper.GetToTargetElementPath(arrowGrid, Containers[Indexs[3]], demoGrid2);
                                            StoryBoardHelper.CompletedAction(t, () =>
                                            {
                                                // With the stop flag clear, another cycle starts.
                                                // Otherwise both panels are emptied, and
                                                // ShowGuideDemoRepeat refills them from the
                                                // snapshots.
                                                if (!stopRepeatGiude)
                                                {
                                                    hasRepeatOneGuide = true;
                                                    RepeatMove();
                                                }
                                                else
                                                {
                                                    GRLocation.Children.Clear();
                                                    GRFile.Children.Clear();
                                                }
                                            }
                                           );
                                            t.Begin(arrowGrid);
                                        }), 2);
                                    });


                                };
                                s.Begin(Elements[Indexs[3]]);
                            });

                        }).Begin(arrowGrid);
                    }).Begin(arrowGrid);
                }).Begin(arrowGrid);
            }).Begin(arrowGrid);

            // Set as soon as the chain is started, before any animation finishes.
            SBINT = Indexs[3];
        }

        private void RamdomIndex(Random random, int count, List<int> Indexs)
        {
            // Fills Indexs with count distinct values in [0, count) by redrawing repeats, which
            // gives a permutation. Example with count 3: draws 1, then 1 again and redraws to 2,
            // then 0, giving [1, 2, 0]. Values are appended, so callers pass an empty list.
            for (int i = 0; i < count; i++)
            {
                var randomIndex = random.Next(0, count);
                if (Indexs.Any(t => t == randomIndex))
                {
                    do
                    {
                        randomIndex = random.Next(0, count);
                    } while (Indexs.Any(t => t == randomIndex));
                    Indexs.Add(randomIndex);
                }
                else
                {
                    Indexs.Add(randomIndex);
                }
            }
        }
    }
}

/*
 * Delays a window's close until a closing Storyboard has played, and sends load messages when the
 * window opens. OnAttached finds the owner window and hooks its Loaded and Closing events. On
 * Loaded it starts LoadedStoryboard, then HandleMessageToLoaded sends the message chosen by the
 * DataContext's MessageTag. On the first Closing it cancels the close and starts Storyboard;
 * Storyboard_Completed then sets canCloseOwnerWindow, runs the view model's close actions and
 * calls Close again, which now goes through.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.ViewModel;
using Client.Service.StaticService;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// 关闭时延迟关闭
    /// </summary>
    public class PreCloseWindowBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// 是否断网
        /// 这个属性主要用于打开窗体之前的通知
        /// </summary>
        public static readonly DependencyProperty IsDisConnectedProperty =
            DependencyProperty.Register("IsDisConnected", typeof(bool), typeof(PreCloseWindowBehavior), new PropertyMetadata(false, (sender, e) =>
            {
                // The callback runs only when the value changes, so from the default false it
                // fires on a change from true back to false. The boxed value prints "False", which
                // bool.Parse reads as false, and all seven load messages are then sent regardless
                // of MessageTag.
                if (e.NewValue != null && !bool.Parse(e.NewValue.ToString()))
                {
                    //加载设置信息
                    MessageBase.Notify("SettingLoaded", "");
                    //加载语言
                    MessageBase.Notify("SetLangLoaded", "");
                    //加载密码
                    MessageBase.Notify("ModifyPasswordLoaded", "");
                    //加载聊天地址
                    MessageBase.Notify("SetChatAddressLoaded", "");
                    //加载帮我记和快捷文件
                    MessageBase.Notify("SetMemoriesAndFilesLoaded", "");
                    // Memory添加窗体
                    MessageBase.NotifyObject("AddMemoryLoaded", false);
                    // Memory首次帮我记窗体
                    MessageBase.NotifyObject("FirstMemoryLoaded", true);
                }
            }));

        private Window ownerWindow;
        /// <summary>
        /// Set only in Storyboard_Completed; while it is false, every Closing is cancelled if a
        /// Storyboard is assigned.
        /// </summary>
        private Boolean canCloseOwnerWindow;

        public static readonly DependencyProperty StoryboardProperty = DependencyProperty.Register(
      "Storyboard", typeof(Storyboard), typeof(PreCloseWindowBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty LoadedStoryboardProperty = DependencyProperty.Register(
    "LoadedStoryboard", typeof(Storyboard), typeof(PreCloseWindowBehavior), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();
            // The element must already be inside a window when the behavior attaches; if GetWindow
            // returns null, no window events are hooked.
            this.ownerWindow = Window.GetWindow(this.AssociatedObject);
            if (ownerWindow != null)
            {
                ownerWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                this.ownerWindow.IsVisibleChanged += this.OwnerWindow_IsVisibleChanged;
                this.ownerWindow.Closing += this.OwnerWindow_Closing;
                this.ownerWindow.Loaded += OwnerWindow_Loaded;
            }
            this.canCloseOwnerWindow = false;
        }

        /// <summary>
        /// Begin starts the animation without waiting for it, so the load messages, activation and
        /// command refresh all run while LoadedStoryboard is still playing.
        /// InvalidateRequerySuggested makes WPF query every command's CanExecute again.
        /// </summary>
        private void OwnerWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedStoryboard != null)
                LoadedStoryboard.Completed += LoadedStoryboard_Completed;
            LoadedStoryboard?.Begin(AssociatedObject);
            //如果还未登录就启动程序
            if (CacheService.Current != null)
                HandleMessageToLoaded();
            if (LoadedStoryboard != null)
                LoadedStoryboard.Completed -= LoadedStoryboard_Completed;
            ownerWindow.Activate();
            CommandManager.InvalidateRequerySuggested();
        }

        private void LoadedStoryboard_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 处理窗体加载完成后的消息通知
        /// </summary>
        private void HandleMessageToLoaded()
        {
            // Only a CallBackNotification DataContext with a non-null MessageTag sends anything,
            // and an unmatched tag does nothing. ChatAddress and MemoriesAndFiles send their
            // message without setting the window Name.
            if (ownerWindow.DataContext is CallBackNotification dataContext)
                if (dataContext.MessageTag != null)
                    switch (dataContext.MessageTag)
                    {
                        case "Settings":
                            ownerWindow.Name = "Settings";
                            MessageBase.Notify("SettingLoaded", "");
                            break;

                        case "SetLang":
                            ownerWindow.Name = "SetLang";
                            MessageBase.Notify("SetLangLoaded", "");
                            break;

                        case "Password":
                            ownerWindow.Name = "Password";
                            MessageBase.Notify("ModifyPasswordLoaded", "");
                            break;

                        case "ChatAddress":
                            MessageBase.Notify("SetChatAddressLoaded", "");
                            break;

                        case "MemoriesAndFiles":
                            MessageBase.Notify("SetMemoriesAndFilesLoaded", "");
                            break;

                        case "AddMemory":
                            ownerWindow.Name = "AddMemory";
                            MessageBase.NotifyObject("AddMemoryLoaded", false);
                            break;

                        case "FirstMemory":
                            ownerWindow.Name = "FirstMemory";
                            MessageBase.NotifyObject("FirstMemoryLoaded", true);
                            break;
                    }
        }

        /// <summary>
        /// 是否断网
        /// 这个属性主要用于打开窗体之前的通知
        /// </summary>
        public bool IsDisConnected
        {
            get => (bool)GetValue(IsDisConnectedProperty);
            set => SetValue(IsDisConnectedProperty, value);
        }

        /// <summary>
        /// There are three paths. With no CacheService.Current, the close goes ahead untouched. In
        /// IsZero mode, the view model's actions run and the close goes ahead without animation.
        /// Otherwise, when a Storyboard is assigned and canCloseOwnerWindow is still false, the
        /// close is cancelled and the Storyboard is started.
        /// </summary>
        private void OwnerWindow_Closing(object sender, CancelEventArgs e)
        {
            if (CacheService.Current == null)
            {
                return;
            }
            if (CacheService.Current.IsZero)
            {
                //如果Domain为一体机模式
                if (ownerWindow.DataContext is MessageViewModel messageViewModel)
                {
                    // FalseAction runs before CloseAction only when FalseActionWhenClose is true;
                    // either action may be null.
                    if (messageViewModel.FalseActionWhenClose) messageViewModel.FalseAction?.Invoke();
                    messageViewModel.CloseAction?.Invoke();
                }
                return;
            }
            if (!canCloseOwnerWindow && Storyboard != null)
            {
                e.Cancel = true;
                if (Storyboard != null)
                    Storyboard.Completed += Storyboard_Completed;
                Storyboard?.Begin(AssociatedObject);
            }
        }

        /// <summary>
        /// The flag is set before Close so that the Closing handler lets this second close through
        /// instead of cancelling it again. Unsubscribing keeps a later run of the same Storyboard
        /// from calling this handler twice.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            canCloseOwnerWindow = true;
            Storyboard.Completed -= Storyboard_Completed;
            if (ownerWindow.DataContext is MessageViewModel messageViewModel)
            {
                if (messageViewModel.FalseActionWhenClose) messageViewModel.FalseAction?.Invoke();
                messageViewModel.CloseAction?.Invoke();
            }
            ownerWindow.Close();
        }

        private void OwnerWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public Storyboard Storyboard
        {
            get => (Storyboard)GetValue(StoryboardProperty);
            set => SetValue(StoryboardProperty, value);
        }

        public Storyboard LoadedStoryboard
        {
            get => (Storyboard)GetValue(LoadedStoryboardProperty);
            set => SetValue(LoadedStoryboardProperty, value);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}

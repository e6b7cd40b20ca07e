/*
 * Shows a Windows Forms tray icon for as long as the behavior is attached, and routes its mouse
 * input back into the WPF application. OnAttached creates the icon and picks its image from
 * CacheService settings. It then subscribes the click, double-click, dispatcher-shutdown and
 * "DisposeNotify" handlers, which all share the single notifyIcon field. A left click sends a
 * show-or-hide message, a right click opens the WPF ContextMenu held in NotifyMenus, and a double
 * click restores the main window or sends a message, depending on the current view.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.Prism;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Lib.Log;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Threading;
using InputManager = System.Windows.Input.InputManager;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// 通知栏图标行为
    /// </summary>
    public class NotifiyBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Created in OnAttached and disposed by the shutdown and DisposeNotify handlers; it is
        /// null before attach, which is why the Text callback checks it.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon = null;

        /// <summary>
        /// 通知栏右键菜单数据
        /// </summary>
        public static readonly DependencyProperty NotifyMenusProperty =
            DependencyProperty.Register("NotifyMenus", typeof(ContextMenu), typeof(NotifiyBehavior), new PropertyMetadata(null, (sender, ee) =>
            {
                // The change callback does nothing, so a new menu takes effect only because
                // NotifyIcon_MouseClick reads the current value at each right click.
                return;
            }));

        /// <summary>
        /// 通知栏右键菜单接收的Model
        /// </summary>
        public ContextMenu NotifyMenus
        {
            get => (ContextMenu)GetValue(NotifyMenusProperty);
            set => SetValue(NotifyMenusProperty, value);
        }

        /// <summary>
        /// 通知栏右键菜单接收的Model
        /// </summary>
        public static readonly DependencyProperty NotifyMenuItemsProperty =
            DependencyProperty.Register("NotifyMenuItems", typeof(ObservableCollection<MenuInfoVModel>), typeof(NotifiyBehavior), new PropertyMetadata(null, (S, E) =>
            {
                // Only a non-null collection is forwarded, so setting the property to null leaves
                // the previous items on the menu; NotifyMenus must already hold a menu when this
                // fires, since its ItemsSource is assigned without a null check.
                if (E.NewValue != null)
                {
                    var mmenus = (S as NotifiyBehavior).NotifyMenus;
                    mmenus.ItemsSource = E.NewValue as ObservableCollection<MenuInfoVModel>;
                }
                return;
            }));

        /// <summary>
        /// 通知栏右键菜单接收的Model
        /// </summary>
        public ObservableCollection<MenuInfoVModel> NotifyMenuItems
        {
            get => (ObservableCollection<MenuInfoVModel>)GetValue(NotifyMenuItemsProperty);
            set => SetValue(NotifyMenuItemsProperty, value);
        }

        #region 注册路由
        /// <summary>
        /// 鼠标单击路由
        /// </summary>
        public static readonly RoutedEvent MouseClickEvent =
            EventManager.RegisterRoutedEvent("MouseClick", RoutingStrategy.Bubble,
            typeof(MouseButtonEventHandler), typeof(NotifiyBehavior));

        /// <summary>
        /// 鼠标双击路由
        /// </summary>
        public static readonly RoutedEvent MouseDoubleClickEvent =
          EventManager.RegisterRoutedEvent("MouseDoubleClick", RoutingStrategy.Bubble,
          typeof(MouseButtonEventHandler), typeof(NotifiyBehavior));
        #endregion

        #region NotifyIcon
        /// <summary>
        /// NotifyIcon.Icon
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(NotifiyBehavior));

        /// <summary>
        /// NotifyIcon.Icon
        /// </summary>
        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// NotifyIcon.Text
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(NotifiyBehavior), new FrameworkPropertyMetadata("", (send, e) =>
            {
                // A value set before OnAttached is not lost: the icon does not exist yet, so the
                // value stays in the property and OnAttached copies it into the new icon.
                if (e.NewValue != null)
                {
                    var behavior = send as NotifiyBehavior;
                    if (behavior.notifyIcon != null)
                    {
                        behavior.notifyIcon.Text = e.NewValue.ToString();
                    }
                }
            }));

        /// <summary>
        /// NotifyIcon.Text
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// With isfile true the string is opened as a file on disk. Otherwise it is parsed as a
        /// relative or absolute pack URI and read from application resources; for example
        /// "/Client.Common;component/Images/ComLogin/X.ico" resolves inside the Client.Common
        /// assembly. A null string gives a null icon.
        /// </summary>
        private static System.Drawing.Icon FromImageSource(string icon, bool isfile = false)
        {
            if (icon == null) return null;

            if (isfile)
            {
                return new System.Drawing.Icon(icon);
            }
            Uri uri = new Uri(icon.ToString(), UriKind.RelativeOrAbsolute);
            return new System.Drawing.Icon(Application.GetResourceStream(uri).Stream);
        }

        /// <summary>
        /// NotifyIcon.Visible
        /// </summary>
        private static bool FromVisibility(Visibility visibility)
        {
            return visibility == Visibility.Visible;
        }

        /// <summary>
        /// MouseButtons is a flags enum, so None or a combination such as Left|Right matches no
        /// case and throws InvalidOperationException.
        /// </summary>
        private MouseButton ToMouseButton(System.Windows.Forms.MouseButtons button)
        {
            switch (button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    return MouseButton.Left;

                case System.Windows.Forms.MouseButtons.Right:
                    return MouseButton.Right;

                case System.Windows.Forms.MouseButtons.Middle:
                    return MouseButton.Middle;

                case System.Windows.Forms.MouseButtons.XButton1:
                    return MouseButton.XButton1;

                case System.Windows.Forms.MouseButtons.XButton2:
                    return MouseButton.XButton2;

                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion

        #region CustomEvent
        /// <summary>
        /// 鼠标单击事件
        /// </summary>
        public event MouseButtonEventHandler MouseClick
        {
            // Handlers are stored on AssociatedObject, so subscribing works only after the
            // behavior is attached; the MouseDoubleClick event below has the same requirement.
            add
            {
                this.AssociatedObject.AddHandler(MouseClickEvent, value);
            }
            remove
            {
                this.AssociatedObject.RemoveHandler(MouseClickEvent, value);
            }
        }

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        public event MouseButtonEventHandler MouseDoubleClick
        {
            add
            {
                this.AssociatedObject.AddHandler(MouseDoubleClickEvent, value);
            }
            remove
            {
                this.AssociatedObject.RemoveHandler(MouseDoubleClickEvent, value);
            }
        }
        #endregion
        public static readonly DependencyProperty HasLoginProperty =
            DependencyProperty.Register("HasLogin", typeof(bool), typeof(NotifiyBehavior), new PropertyMetadata(false));

        public bool HasLogin
        {
            get => (bool)GetValue(HasLoginProperty);
            set => SetValue(HasLoginProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Text = Text;
            //默认通知icon
            string iconPath = "/Client.Common;component/Images/ComLogin/" + CacheService.Current.DomainType.ToString() + ".ico";
            // Custom mode with a CustomFiles entry containing ".ico" loads that entry from disk;
            // every other case loads the per-domain resource built above. For CustomFiles
            // ["logo.png", "Brand.ICO"], ToLower makes the second entry match, so iconPath becomes
            // "Brand.ICO". Contains is used rather than EndsWith, so ".ico" anywhere in the name
            // matches.
            if (CacheService.Current.IsCustom)
            {
                if (CacheService.Current.CustomFiles.Any(X => X.ToLower().Contains(".ico")))
                {
                    iconPath = CacheService.Current.CustomFiles.FirstOrDefault(X => X.ToLower().Contains(".ico"));
                    // In the designer no image is loaded, but the icon is still created and made
                    // visible.
                    if (!DesignerProperties.GetIsInDesignMode(this))
                    {
                        notifyIcon.Icon = FromImageSource(iconPath, true);
                    };
                }
                else
                {
                    if (!DesignerProperties.GetIsInDesignMode(this))
                    {
                        notifyIcon.Icon = FromImageSource(iconPath);
                    }
                }
            }
            else
            {
                if (!DesignerProperties.GetIsInDesignMode(this))
                {
                    notifyIcon.Icon = FromImageSource(iconPath);
                }
            }
            notifyIcon.Visible = true;
            // This Windows Forms ContextMenu is left empty; the menu users see is the WPF
            // NotifyMenus, opened from NotifyIcon_MouseClick.
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu();
            // subscribe notifyIcon events to local event handlers
            notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OnMouseDoubleClick);
            notifyIcon.MouseClick += NotifyIcon_MouseClick;
            //监听调度器关闭后的事件
            Dispatcher.ShutdownStarted += OnDispatcherShutdownStarted;
            //处理进程关闭消息
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Subscribe("DisposeNotify", (Arg) =>
            {
                // The process ends whatever happens here. The close call, icon disposal and
                // database deletion are attempted, and any exception is only logged. The finally
                // block then logs the process id and calls Environment.Exit with the current
                // ExitCode.
                try
                {
                    var client = new LocalClientService();
                    var dom = client.HandleCloseCTCS();
                    notifyIcon.Dispose();
                    // A null or empty domain string returned by HandleCloseCTCS means no database
                    // is deleted.
                    if (!string.IsNullOrEmpty(dom))
                    {
                        STSHelper.DeleteDomainDB(dom);
                    }
                }
                catch (Exception X)
                {
                    Log.Info("Close Error->", X);
                }
                finally
                {
                    Log.Info("Application Exited! Process ID->" + Process.GetCurrentProcess().Id);
                    Environment.Exit(Environment.ExitCode);
                }
            }, true);
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            notifyIcon.Dispose();
        }

        /// <summary>
        /// A left button sends ShowOrHideFloatWindow with true, and a right button opens
        /// NotifyMenus if one is set; other buttons and a null argument do nothing.
        /// </summary>
        private void NotifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e != null && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Log.Info("NotifyIcon_MouseClick->ShowOrHideFloatWindow");
                MessageBase.NotifyObject("ShowOrHideFloatWindow", true);
            }

            if (e != null && e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenu s = NotifyMenus;
                if (s != null)
                {
                    s.IsOpen = true;
                    // StaysOpen false lets the popup menu close when the user clicks outside it.
                    s.StaysOpen = false;
                }
            }
        }

        /// <summary>
        /// 监听调度器关闭后的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDispatcherShutdownStarted(object sender, EventArgs e)
        {
            // Disposing removes the icon from the notification area when the window thread's
            // dispatcher begins shutting down.
            notifyIcon.Dispose();
        }

        /// <summary>
        /// In the LMWindow view, a double click only acts on a minimized main window, and it
        /// restores that window to Maximized rather than Normal. Every other view sends
        /// ShowMemoriesAndFiles with true.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (CacheService.Current.ViewProcess == CurrentViewProcess.LMWindow)
            {
                if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                {
                    Application.Current.MainWindow.WindowState = WindowState.Maximized;
                }
            }
            else
            {
                MessageBase.NotifyObject("ShowMemoriesAndFiles", true);
            }
        }

        /// <summary>
        /// Raises the Windows Forms click as the WPF MouseClickEvent with timestamp 0;
        /// ToMouseButton throws for None or combined buttons.
        /// </summary>
        private void OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnRaiseEvent(MouseClickEvent,
              new MouseButtonEventArgs(InputManager.Current.PrimaryMouseDevice,
              0, ToMouseButton(e.Button)));
        }

        /// <summary>
        /// The routed event is set on the args before raising, because RaiseEvent requires
        /// RoutedEvent to be non-null.
        /// </summary>
        private void OnRaiseEvent(RoutedEvent handler, MouseButtonEventArgs e)
        {
            e.RoutedEvent = handler;
            this.AssociatedObject.RaiseEvent(e);
        }
    }
}

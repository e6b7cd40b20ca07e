/*
 * Dependency objects that carry shared UI state for XAML: a palette with background options and a
 * connection flag, a time-unit holder with one instance loaded from a resource dictionary, and a
 * string wrapper. The palette and time unit are static fields that every instance returns.
 * Changing IsDisConnected to false while the view process is NoActivation sends a "LoginAction"
 * message tagged "ReConnected" through MessageBase.
 */
using Client.Basic;
using Client.EntityModels;
using Client.EntityModels.Login;
using Client.Service;
using Client.Service.StaticService;
using Lib.Log;
using Microsoft.Win32;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Windows.Markup;
using Client.Common.Base;


namespace Client.Controls.Themes
{
    public class PaletteManager : DependencyObject
    {
        /// <summary>
        /// Static field shared by all instances; the Pallette property returns it, so every binding
        /// sees the same palette source.
        /// </summary>
        public static Pallette _Pallette = new Pallette() { Source = new Uri("/Client.Controls;component/Themes/PallettedColors/Normal/Normal.xaml", UriKind.RelativeOrAbsolute) };

        static PaletteManager()
        {
        }

        public static void Initialize()
        {
        }
        /// <summary>
        /// This Library holds all the App Colors
        /// </summary>
        public static List<Pallette> AllPallettes
        {
            get;
            set;
        }

        public Pallette Pallette
        {
            get => _Pallette;
            set
            {
            }
        }
        #region IsImage
        /// <summary>
        /// Set AsImage As Background
        /// </summary>
        public bool IsImage
        {
            get { return (bool)GetValue(IsImageProperty); }
            set { SetValue(IsImageProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so no image background is used until it is set.
        /// </summary>
        public static readonly DependencyProperty IsImageProperty =
          DependencyProperty.Register("IsImage", typeof(bool), typeof(PaletteManager), new PropertyMetadata(false));
        #endregion

        #region ImageOpacity
        /// <summary>
        /// Set ImageOpacity
        /// </summary>
        public double ImageOpacity
        {
            get { return (double)GetValue(ImageOpacityProperty); }
            set { SetValue(ImageOpacityProperty, value); }
        }
        /// <summary>
        /// Defaults to full opacity, 1.0.
        /// </summary>
        public static readonly DependencyProperty ImageOpacityProperty =
          DependencyProperty.Register("ImageOpacity", typeof(double), typeof(PaletteManager), new PropertyMetadata(1d));
        #endregion
        #region IsDisConnected
        /// <summary>
        /// Set IsDisConnected
        /// </summary>
        public bool IsDisConnected
        {
            get { return (bool)GetValue(IsDisConnectedProperty); }
            set
            {
                SetValue(IsDisConnectedProperty, value);

            }

        }

        /// <summary>
        /// The callback runs only when the effective value changes, and it reacts only to a change
        /// to false while the view process is NoActivation; the callback passed with the message is
        /// empty.
        /// </summary>
        public static readonly DependencyProperty IsDisConnectedProperty =
          DependencyProperty.Register("IsDisConnected", typeof(bool), typeof(PaletteManager), new PropertyMetadata(false, (sender, e) =>
          {
              // bool.Parse on the string form reads the boxed bool; a change to true does nothing.
              if (e.NewValue != null && !bool.Parse(e.NewValue.ToString()))
              {
                  var viewProcess = CacheService.Current.ViewProcess;
                  if (viewProcess == CurrentViewProcess.NoActivation)
                  {
                      MessageBase.NotifyCallBack("LoginAction", new Action(() =>
                      {
                      }), "ReConnected");
                  }
              }
          }));
        #endregion
        public static IEnumerable<Pallette> CustomPallettes
        {
            get;
            private set;
        }
    }

    public class TimeSpanManager : DependencyObject
    {
        /// <summary>
        /// Declared before TimeManger so the property is already registered if the markup loaded
        /// below sets IsZero on the instance it creates.
        /// </summary>
        public static readonly DependencyProperty IsZeroProperty =
       DependencyProperty.Register("IsZero", typeof(bool), typeof(TimeSpanManager), new PropertyMetadata(false));

        public static KeyTimeUnit _Unit = new KeyTimeUnit() { Source = new Uri("/Client.Controls;component/Themes/TimeSpanManager/Normal.xaml", UriKind.RelativeOrAbsolute) };
        /// <summary>
        /// Loads GenericV2.xaml when the type is first used and takes its "TimeSpanManager" entry;
        /// the as-cast on the entry gives null if it has another type.
        /// </summary>
        public static TimeSpanManager TimeManger { get; set; } = (Application.LoadComponent(new Uri("/Client.Controls;component/Themes/GenericV2.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary)

           

            ["TimeSpanManager"] as TimeSpanManager;

        public KeyTimeUnit Unit
        {
            // Returns the static unit, so all instances share one source.
            get => _Unit;
            set
            {

            }
        }

        public bool IsZero
        {
            get { return (bool)GetValue(IsZeroProperty); }
            set { SetValue(IsZeroProperty, value); }
        }
    }
    /// <summary>
    /// Holds one string as a dependency property so it can be a binding target; the default is
    /// null.
    /// </summary>
    public class StringEx : DependencyObject
    {
        public string String
        {
            get { return (string)GetValue(StringProperty); }
            set { SetValue(StringProperty, value); }
        }

        public static readonly DependencyProperty StringProperty =
            DependencyProperty.Register("String", typeof(string), typeof(StringEx), new PropertyMetadata(null));
    }
}

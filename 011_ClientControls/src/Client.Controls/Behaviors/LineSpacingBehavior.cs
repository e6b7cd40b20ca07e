/*
 * Reports to the bound MFModel whether text content fits compactly. LineCountBehavior listens to a
 * TextBox's text, size and focus-loss events through throttled Rx streams, and sets IsLeftCenter
 * or IsRightCenter to true exactly when the box shows one line. RichLineCountBehavior sets a
 * RichTextBox's IsRightCenter from its rendered height after resizes. Each stream is marshalled
 * back to the UI thread before it touches the control, and OnDetaching disposes the subscriptions.
 */
using System;
using System.Linq;
using Client.Service.LocalService;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Controls.Behaviors {
    public class LineCountBehavior : Behavior<TextBox> {
        public static readonly DependencyProperty LineCountProperty =
       DependencyProperty.RegisterAttached(
       "LineCount",
              typeof(int),
              typeof(LineCountBehavior),
                 new PropertyMetadata(0));
        private IDisposable txtChanged;
        private IDisposable sizeChanged;
        private IDisposable lostChanged;
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            // DataContext is read once here, so the TextChanged stream keeps updating this model
            // even if the DataContext changes later. The other streams read it at the moment they
            // fire.
            var model = AssociatedObject.DataContext as MFModel;
            // Throttle emits only after 200 ms with no new change, and DistinctUntilChanged drops
            // text equal to the last value, so a burst of typing yields one update. ObserveOn
            // posts back to the context captured while attaching, because Throttle delivers on a
            // timer thread and the TextBox may only be used on its own thread.
            txtChanged = Observable.FromEventPattern<TextChangedEventArgs>(AssociatedObject, "TextChanged")
              .Select(t => {
                  return AssociatedObject.Text;
              })
              .Throttle(TimeSpan.FromMilliseconds(200))

              .DistinctUntilChanged()

              .ObserveOn(SynchronizationContext.Current)

              .Subscribe(token => {
                  SetCenter(model);
              });

            sizeChanged = Observable.FromEventPattern<SizeChangedEventArgs>(AssociatedObject, "SizeChanged")
              .Select(t => {
                  return AssociatedObject.Text;
              })
              .Throttle(TimeSpan.FromMilliseconds(200))

              .ObserveOn(SynchronizationContext.Current)

              .Subscribe(token => {
                  SetCenter(AssociatedObject.DataContext as MFModel);
              });
        }

        /// <summary>
        /// ParaString equal to "Left" selects IsLeftCenter and any other value selects
        /// IsRightCenter; a null model leaves both flags untouched.
        /// </summary>
        private void SetCenter(MFModel model) {
            if (model != null) {
                if (ParaString.ToString()=="Left") {
                    model.IsLeftCenter = AssociatedObject.LineCount == 1 ? true:false;
                }
                else {
                    model.IsRightCenter = AssociatedObject.LineCount == 1 ? true : false;
                }
            }
        }

        public string ParaString {
            get;set;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
           
            // A zero throttle still goes through the scheduler and ObserveOn, so SetCenter runs
            // after the LostFocus handling has returned rather than inside it.
            lostChanged = Observable.FromEventPattern<RoutedEventArgs>(AssociatedObject, "LostFocus")
              .Select(t => {
                  return AssociatedObject.Text;
              })
              .Throttle(TimeSpan.FromMilliseconds(0))

              .ObserveOn(SynchronizationContext.Current)

              .Subscribe(token => {
                  SetCenter(AssociatedObject.DataContext as MFModel);
              });
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            txtChanged?.Dispose();
            sizeChanged?.Dispose();
            lostChanged?.Dispose();
        }

        /// <summary>
        /// Accessors for the attached LineCount property, which defaults to 0.
        /// </summary>
        public static int GetLineCount(DependencyObject obj)
        {
            return (int)obj.GetValue(LineCountProperty);
        }

        public static void SetLineCount(DependencyObject obj, int value)
        {
            obj.SetValue(LineCountProperty, value);
        }
    }


    public class RichLineCountBehavior : Behavior<RichTextBox> {
        private IDisposable txtChanged;
        private IDisposable sizeChanged;
        private IDisposable lostChanged;
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            var model = AssociatedObject.DataContext as MFModel;

            // Only size changes are observed here; after 200 ms of quiet the height check runs on
            // the UI thread.
            sizeChanged = Observable.FromEventPattern<SizeChangedEventArgs>(AssociatedObject, "SizeChanged")
              .Select(t => {
                  return AssociatedObject;
              })
              .Throttle(TimeSpan.FromMilliseconds(200))

              .ObserveOn(SynchronizationContext.Current)

              .Subscribe(token => {
                  SetCenter(AssociatedObject.DataContext as MFModel);
              });
        }

        private void SetCenter(MFModel model) {
            if (model != null) {
                    // For example, an ActualHeight of 54 sets true and 55 sets false.
                    model.IsRightCenter = AssociatedObject.ActualHeight <=54 ? true : false;
            }
        }

        public string ParaString {
            get; set;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            txtChanged?.Dispose();
            sizeChanged?.Dispose();
            lostChanged?.Dispose();
        }
     
    }
}

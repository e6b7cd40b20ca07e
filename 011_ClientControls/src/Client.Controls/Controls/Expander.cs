/*
 * Implements an expander whose content presenter, found in the control template, gets its height
 * from a separate Element and is shown or hidden by animating the vertical scale of its render
 * transform. Setting IsExpanded runs IsExpandedChanged. That handler either applies the change at
 * once or builds a scale storyboard, and it raises Expanded or Collapsed when the change is done.
 * While the expander is open, a resize of Element recomputes the presenter height and replays the
 * scale-to-1 animation. Toggling has no effect until the template is applied, and Element must be
 * set by then because OnApplyTemplate subscribes to its SizeChanged event.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Controls.Base;
using System.Windows.Media.Animation;
using Client.Controls.Themes;
using System.Windows.Media;
using System.Reactive.Linq;

namespace Client.Controls.Controls
{
    public class ExpanderEx : HeaderedContentControl
    {

        /// <summary>
        /// Looks up the template part named ExpandSite and hooks Element's size changes. Until this
        /// runs, ExpandSite stays null and IsExpandedChanged returns without doing anything.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as cast leaves ExpandSite null when the template has no ContentPresenter with
            // that name.
            ExpandSite = Template.FindName(nameof(ExpandSite), this) as ContentPresenter;
            Element.SizeChanged += Element_SizeChanged;
        }


        private void Element_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (IsExpanded)
            {
                // The presenter takes Element's height less 108, clamped at zero: an Element 500
                // high gives 392, and one 80 high gives 0.
                ExpandSite.Height = System.Math.Max(0, Element.ActualHeight - 108) ;
                // Replaying the scale-to-1 animation keeps the presenter fully open after its
                // height changes.
                var sb = ExpandScaleStoryboard(ExpandSite, 1);
                sb.Begin();
            }
        }

        private void ExpandSite_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #region Animation
        /// <summary>
        /// Builds a storyboard with one key frame that eases the target's Height to value over the
        /// shared key time from TimeSpanManager. The caller still has to call Begin.
        /// </summary>
        public static Storyboard ExpandStoryboard(FrameworkElement target, double value)
        {
            var storyboard = new Storyboard();
            var animation = new DoubleAnimationUsingKeyFrames();
            var di = new EasingDoubleKeyFrame { KeyTime = TimeSpanManager.TimeManger.Unit.KeyTimeD2, Value = value };
            animation.KeyFrames.Add(di);
            storyboard.Children.Add(animation);
            Storyboard.SetTargetProperty(animation, new PropertyPath("(FrameworkElement.Height)"));
            Storyboard.SetTarget(animation, target);

            return storyboard;
        }
        /// <summary>
        /// Same shape as ExpandStoryboard, but it drives ScaleY of the first ScaleTransform in the
        /// target's RenderTransform group, so the path resolves only on a target whose
        /// RenderTransform is a TransformGroup with a ScaleTransform first. A value of 1 shows the
        /// content at full height and 0 squashes it flat.
        /// </summary>
        public static Storyboard ExpandScaleStoryboard(FrameworkElement target, double value)
        {
            var storyboard = new Storyboard();
            var animation = new DoubleAnimationUsingKeyFrames();
            var di = new EasingDoubleKeyFrame { KeyTime = TimeSpanManager.TimeManger.Unit.KeyTimeD2, Value = value };
            animation.KeyFrames.Add(di);
            storyboard.Children.Add(animation);
            Storyboard.SetTargetProperty(animation, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleY)"));
            Storyboard.SetTarget(animation, target);

            return storyboard;
        }

        #endregion Animation

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="ExpanderEx"/> is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// Element supplies the height the open presenter is sized from. It is read on every
        /// expand, and its SizeChanged event is hooked in OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty ElementProperty =
             DependencyProperty.Register(nameof(Element), typeof(FrameworkElement), typeof(ExpanderEx), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to collapsed, and every change goes through IsExpandedChanged.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(ExpanderEx), new UIPropertyMetadata(false, IsExpandedChanged));


        public FrameworkElement Element
        {
            get
            {
                return (FrameworkElement)GetValue(ElementProperty);
            }
            set
            {
                SetValue(ElementProperty, value);
            }
        }

        /// <summary>
        /// Called when <see cref="IsExpanded"/> is changed.
        /// </summary>
        /// <param name="d">
        /// The object whose property is changed.
        /// </param>
        /// <param name="e">
        /// The arguments of the event.
        /// </param>
        public static void IsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Returning before the template is applied means that toggle changes no height or
            // visibility and raises no event.
            var expander = d as ExpanderEx;
            if (expander.ExpandSite == null)
            {
                return;
            }
            Storyboard sb = null;
            // When expanding, the presenter is made visible and sized first so the animation
            // scales real content.
            if ((bool)e.NewValue)
            {
                expander.ExpandSite.Visibility = Visibility.Visible;
                // When this service flag is set, the change is applied without animation and the
                // routed event is raised at once. Otherwise a storyboard is built and the event
                // waits for its Completed.
                if (Service.StaticService.CacheService.Current.IsZero)
                {
                    expander.ExpandSite.Height = expander.Element.ActualHeight - 108;
                    // IsExpanded already holds the new value here, so this raises Expanded.
                    var ev = new RoutedEventArgs(expander.IsExpanded ? ExpandedEvent : CollapsedEvent);
                    expander.RaiseEvent(ev);
                }
                else
                {
                    // Uses the same Element-height-minus-108 sizing as the size handler, followed
                    // by a scale back to 1.
                    expander.ExpandSite.Height = expander.Element.ActualHeight - 108;

                    sb = ExpandScaleStoryboard(expander.ExpandSite, 1);
                }
            }
            else
            {
                // Collapsing keeps the presenter visible so the scale-to-0 animation can be seen.
                // It is collapsed only at the end.
                expander.ExpandSite.Visibility = Visibility.Visible;

                if (Service.StaticService.CacheService.Current.IsZero)
                {
                    // Without animation the presenter is flattened and collapsed immediately, and
                    // Collapsed is raised right away.
                    expander.ExpandSite.Height = 0;
                    expander.ExpandSite.Visibility = Visibility.Collapsed;
                    var ev = new RoutedEventArgs(expander.IsExpanded ? ExpandedEvent : CollapsedEvent);
                    expander.RaiseEvent(ev);
                }
                else
                {
                    sb = ExpandScaleStoryboard(expander.ExpandSite, 0);

                }
            }
            if (sb != null)
            {

                // The handler reads IsExpanded when the animation ends rather than when it
                // started. A toggle during the animation therefore decides the final visibility
                // and which event is raised.
                sb.Completed += (sender, e2) =>
            {
                if (expander.ExpandSite == null)
                {
                    return;
                }
                if (!expander.IsExpanded)
                {
                    expander.ExpandSite.Visibility = Visibility.Collapsed;
                }
                var ev = new RoutedEventArgs(expander.IsExpanded ? ExpandedEvent : CollapsedEvent);
                expander.RaiseEvent(ev);
            };
            }

            sb?.Begin();


        }
        /// <summary>
        /// Template part cached by OnApplyTemplate, null until then.
        /// </summary>
        ContentPresenter ExpandSite;
        /// <summary>
        /// Occurs when <see cref="IsExpanded"/> is changed to false.
        /// </summary>
        public event RoutedEventHandler Collapsed
        {
            add
            {
                AddHandler(CollapsedEvent, value);
            }
            remove
            {
                RemoveHandler(CollapsedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when <see cref="IsExpanded"/> is changed to true.
        /// </summary>
        public event RoutedEventHandler Expanded
        {
            add
            {
                AddHandler(ExpandedEvent, value);
            }
            remove
            {
                RemoveHandler(ExpandedEvent, value);
            }
        }

        /// <summary>
        /// Both events bubble, so an ancestor can handle Expanded or Collapsed from any nested
        /// expander.
        /// </summary>
        public static readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent("Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ExpanderEx));

        public static readonly RoutedEvent ExpandedEvent = EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ExpanderEx));
        public FrameworkElement Containter
        {
            get
            {
                return (FrameworkElement)GetValue(ContainterProperty);
            }
            set
            {
                SetValue(ContainterProperty, value);
            }
        }

        /// <summary>
        /// Containter and SelectedContent are plain dependency properties with null defaults, and
        /// nothing in this class reads them.
        /// </summary>
        public static readonly DependencyProperty ContainterProperty =
            DependencyProperty.Register(nameof(Containter), typeof(FrameworkElement), typeof(ExpanderEx), new PropertyMetadata(null));


        public string SelectedContent
        {
            get { return (string)GetValue(SelectedContentProperty); }
            set { SetValue(SelectedContentProperty, value); }
        }

        public static readonly DependencyProperty SelectedContentProperty =
            DependencyProperty.Register(nameof(SelectedContent), typeof(string), typeof(ExpanderEx), new PropertyMetadata(null));

    }
}

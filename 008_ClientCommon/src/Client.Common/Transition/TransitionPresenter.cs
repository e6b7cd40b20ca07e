/*
 * Plays an animation on a ContentControl each time its content changes, then raises the bubbling
 * TransitionEnd routed event. TransitionPresenter passes itself and a completion callback to its
 * Transition's Begin. A Transition subclass must call that callback exactly when its animation
 * ends. If the callback is never called, TransitionEnd is never raised. RotateTransition spins the
 * presenter about its centre from ±90 degrees back to 0 over Duration, 400 ms by default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Common.Transition
{
    public enum RotateDirection
    {
        Up,
        Down,
        Left,
        Right,
        StartToEnd,
        EndtoStart,
    }

    /// <summary>
    /// 内容切换时的过渡
    /// </summary>
    public abstract class Transition : DependencyObject
    {
        public Duration Duration { get; set; } = new Duration(TimeSpan.FromMilliseconds(400));

        public abstract void Begin(TransitionPresenter presenter, Action completed);
    }

    /// <summary>
    /// 旋转进入
    /// </summary>
    public class RotateTransition : Transition
    {
        public RotateDirection Direction { get; set; }

        /// <summary>
        /// 缩小显示时不转动，直接切换
        /// </summary>
        public bool Min { get; set; }

        public override void Begin(TransitionPresenter presenter, Action completed)
        {
            if (Min)
            {
                completed();
                return;
            }
            // Left, Up and EndtoStart start at +90 degrees; Down, Right and StartToEnd start at
            // -90; all end at 0.
            var from = Direction == RotateDirection.Left || Direction == RotateDirection.Up || Direction == RotateDirection.EndtoStart ? 90 : -90;
            var rotate = new RotateTransform(from);
            // Centre origin so the content turns about its middle; a new RotateTransform replaces
            // any earlier RenderTransform on each switch.
            presenter.RenderTransformOrigin = new Point(0.5, 0.5);
            presenter.RenderTransform = rotate;
            var animation = new DoubleAnimation(from, 0, Duration);
            animation.Completed += (s, e) => completed();
            rotate.BeginAnimation(RotateTransform.AngleProperty, animation);
        }
    }

    /// <summary>
    /// 按 Transition 切换内容，切换完成时引发 TransitionEnd
    /// </summary>
    public class TransitionPresenter : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty = DependencyProperty.Register(nameof(Transition), typeof(Transition), typeof(TransitionPresenter), new PropertyMetadata(null));

        public static readonly RoutedEvent TransitionEndEvent = EventManager.RegisterRoutedEvent(nameof(TransitionEnd), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TransitionPresenter));

        public Transition Transition
        {
            get { return (Transition)GetValue(TransitionProperty); }
            set { SetValue(TransitionProperty, value); }
        }

        public event RoutedEventHandler TransitionEnd
        {
            add { AddHandler(TransitionEndEvent, value); }
            remove { RemoveHandler(TransitionEndEvent, value); }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            Action completed = () => RaiseEvent(new RoutedEventArgs(TransitionEndEvent, this));
            // With no Transition, or before the control is loaded (for example content set during
            // initial load), TransitionEnd is raised at once, so listeners still get one event per
            // content change.
            if (Transition == null || !IsLoaded)
            {
                completed();
                return;
            }
            Transition.Begin(this, completed);
        }
    }
}

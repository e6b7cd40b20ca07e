/*
 * A Grid holding one white-outlined ellipse that rotates about its centre while the IsStart
 * dependency property is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 登录动画中转动的地球：IsStart 为真时转动，否则停止
    /// </summary>
    public class RollEarth : Grid
    {
        private readonly RotateTransform rotate = new RotateTransform();

        /// <summary>
        /// One turn from 0 to 360 degrees every 20 seconds, repeated forever, which is 18 degrees
        /// per second.
        /// </summary>
        private readonly DoubleAnimation roll = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(20)) { RepeatBehavior = RepeatBehavior.Forever };

        public RollEarth()
        {
            // Origin 0.5,0.5 makes the shared rotate transform turn the ellipse around its own
            // centre.
            Children.Add(new Ellipse { Stroke = Brushes.White, StrokeThickness = 1, RenderTransformOrigin = new Point(0.5, 0.5), RenderTransform = rotate });
        }

        public static readonly DependencyProperty IsStartProperty = DependencyProperty.Register("IsStart", typeof(bool), typeof(RollEarth),
            new PropertyMetadata(false, (sender, e) =>
            {
                var earth = (RollEarth)sender;
                // Passing null to BeginAnimation removes the animation, so the angle goes back to
                // its base value of 0; the default of false means nothing spins until the property
                // is set.
                earth.rotate.BeginAnimation(RotateTransform.AngleProperty, (bool)e.NewValue ? earth.roll : null);
            }));

        public bool IsStart
        {
            get { return (bool)GetValue(IsStartProperty); }
            set { SetValue(IsStartProperty, value); }
        }
    }
}

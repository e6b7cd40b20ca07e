/*
 * A ProgressBar that animates its indicator instead of jumping to the new value. OnApplyTemplate
 * looks up the PART_Indicator and PART_Track template parts. Each value change then starts a
 * storyboard that moves the indicator's Width over 0.5 seconds to the track width scaled by Value
 * / 100.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    //自定义进度条，进度变化时采用0.5秒的动画过渡
    public class ProgressBarEx : ProgressBar
    {
        private FrameworkElement Indicator;
        private FrameworkElement Track;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Indicator = Template.FindName("PART_Indicator", this) as FrameworkElement;
            Track = Template.FindName("PART_Track", this) as FrameworkElement;
             
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            // Before the template is applied Track is null, so value changes made then start no
            // animation.
            if (Track != null)
            {
                AnimateIndicatorWidth();
            }
        }

        /// <summary>
        /// 进度判断
        /// </summary>
        private void AnimateIndicatorWidth()
        {
            // Value is treated as a percentage of 100 whatever Maximum is: Value 40 on a track 200
            // wide gives a target width of 80.
            var t = Value / 100;
            var width = Track.ActualWidth * t;

            Storyboard sb = new Storyboard();
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();

            // A single keyframe at 0.5 seconds, so the animation runs from the indicator's current
            // width to the new target.
            da.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                Value = width,
                KeyTime = TimeSpan.FromSeconds(0.5)
            });
            sb.Children.Add(da);
            Storyboard.SetTargetProperty(da, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard.SetTarget(da, Indicator);
            sb.Begin();
        }
    }
}

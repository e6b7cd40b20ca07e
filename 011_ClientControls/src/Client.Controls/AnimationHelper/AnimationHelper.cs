/*
 * Builds WPF storyboards for moves, key-frame lists and width changes; none are started, the
 * caller begins them. Every move builder ends in MoveBy, which animates X and Y of a
 * TranslateTransform that GetTranslatePath finds or adds, so calling one may replace the element's
 * RenderTransform. Moves use By, so they are relative and successive ones add up.
 * TimeSpanManager.TimeManger supplies some durations, and its IsZero flag makes
 * GetToTargetElementPath instant and stops repeating storyboards.
 */
using Client.Controls.Themes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Controls.AnimationHelper
{
    /// <summary>
    /// 动画帮助类
    /// </summary>
    public static class AnimationHelper
    {
        /// <summary>
        /// 移动方向
        /// </summary>
        public enum MoveDirection
        {
            Left,
            Right,
            Up,
            Down
        }

        /// <summary>
        /// 对齐位置
        /// </summary>
        public enum LocationType
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            Center
        }

        public class PointCls
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double W { get; set; }
            public double H { get; set; }
        }

        /// <summary>
        /// Logo在屏幕上的位置
        /// </summary>
        public static PointCls rec { get; set; }

        /// <summary>
        /// 按 "时间,值" 列表生成关键帧动画
        /// </summary>
        public static DoubleAnimationUsingKeyFrames BuildDoubleAnimationUsingKeyFrames(string propertyPath, DependencyObject target, List<string> keyFrames)
        {
            var animation = new DoubleAnimationUsingKeyFrames();
            foreach (var keyFrame in keyFrames)
            {
                // Each entry must be "seconds,value" with a dot decimal, e.g. "0.5,120" reaches
                // 120 at 0.5 s; extra parts are ignored, a missing comma throws
                // IndexOutOfRangeException and a non-number throws FormatException.
                var parts = keyFrame.Split(',');
                var time = double.Parse(parts[0], CultureInfo.InvariantCulture);
                var value = double.Parse(parts[1], CultureInfo.InvariantCulture);
                animation.KeyFrames.Add(new EasingDoubleKeyFrame(value, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(time))));
            }
            // The target is set on the animation itself, so it works in any storyboard without
            // naming an element.
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(propertyPath));
            return animation;
        }

        /// <summary>
        /// 沿方向移动指定距离
        /// </summary>
        public static Storyboard CaculatePathAniPoint(FrameworkElement element, double distance, MoveDirection direction, double seconds)
        {
            // A null element gives a null storyboard, not an exception.
            if (element == null)
            {
                return null;
            }
            // Screen Y grows downward, so Up is a negative dy; Down and any undefined value take
            // the default. E.g. distance 40 with Left gives MoveBy(-40, 0).
            switch (direction)
            {
                case MoveDirection.Left:
                    return MoveBy(element, -distance, 0, seconds);
                case MoveDirection.Right:
                    return MoveBy(element, distance, 0, seconds);
                case MoveDirection.Up:
                    return MoveBy(element, 0, -distance, seconds);
                default:
                    return MoveBy(element, 0, distance, seconds);
            }
        }

        /// <summary>
        /// 移动到目标控件的指定位置
        /// </summary>
        public static Storyboard CaculatePathAni(FrameworkElement element, FrameworkElement target, LocationType location, double seconds)
        {
            if (element == null || target == null)
            {
                return null;
            }
            // p is the element's top-left in the target's coordinates, current transforms
            // included; both must be in one visual tree or TranslatePoint throws.
            var p = element.TranslatePoint(new Point(0, 0), target);
            // These offsets align the top-left corners and stay unchanged for TopLeft and any
            // unlisted value.
            double dx = -p.X, dy = -p.Y;
            // right and bottom align the far edges. E.g. target 300 wide, element 100 wide at p.X
            // 20: left -20, right 180, Center (-20+180)/2 = 80, ending at x 100, centered.
            double right = target.ActualWidth - element.ActualWidth - p.X, bottom = target.ActualHeight - element.ActualHeight - p.Y;
            switch (location)
            {
                case LocationType.TopRight:
                    dx = right;
                    break;
                case LocationType.BottomLeft:
                    dy = bottom;
                    break;
                case LocationType.BottomRight:
                    dx = right;
                    dy = bottom;
                    break;
                case LocationType.Center:
                    dx = (dx + right) / 2;
                    dy = (dy + bottom) / 2;
                    break;
            }
            return MoveBy(element, dx, dy, seconds);
        }

        /// <summary>
        /// 移动到目标控件的中心（坐标以容器为准）
        /// </summary>
        public static Storyboard GetToTargetElementPath(FrameworkElement element, FrameworkElement target, FrameworkElement container)
        {
            // Centers are measured in the container, so the two controls may sit in different
            // branches under it; there is no null check here, so all three arguments must be
            // non-null.
            var from = element.TranslatePoint(new Point(element.ActualWidth / 2, element.ActualHeight / 2), container);
            var to = target.TranslatePoint(new Point(target.ActualWidth / 2, target.ActualHeight / 2), container);
            // With IsZero set the duration is 0 and the element jumps at once.
            var seconds = TimeSpanManager.TimeManger.IsZero ? 0 : TimeSpanManager.TimeManger.Unit.KeyTimeD5.TimeSpan.TotalSeconds;
            return MoveBy(element, to.X - from.X, to.Y - from.Y, seconds);
        }

        /// <summary>
        /// 多个控件同时展开到指定宽度
        /// </summary>
        public static Storyboard ExpandMutilStoryboard(FrameworkElement[] targets, double width)
        {
            var storyboard = new Storyboard();
            // Null entries are skipped, but the array itself must not be null; an empty array
            // yields an empty storyboard.
            foreach (var target in targets.Where(t => t != null))
            {
                var animation = new DoubleAnimationUsingKeyFrames();
                // One key frame animates from the current Width to width at KeyTimeD2.
                animation.KeyFrames.Add(new EasingDoubleKeyFrame(width, TimeSpanManager.TimeManger.Unit.KeyTimeD2));
                Storyboard.SetTarget(animation, target);
                Storyboard.SetTargetProperty(animation, new PropertyPath(FrameworkElement.WidthProperty));
                storyboard.Children.Add(animation);
            }
            return storyboard;
        }

        /// <summary>
        /// 按动画开关启动或停止资源中的循环动画
        /// </summary>
        public static void HandleForeverStoryBoard(FrameworkElement element)
        {
            foreach (var storyboard in element.Resources.Values.OfType<Storyboard>().Where(s => s.RepeatBehavior == RepeatBehavior.Forever))
            {
                if (TimeSpanManager.TimeManger.IsZero)
                {
                    storyboard.Stop(element);
                }
                else
                {
                    // isControllable true is what lets the Stop(element) branch halt it later;
                    // Stop must receive the same element that Begin did.
                    storyboard.Begin(element, true);
                }
            }
        }

        private static Storyboard MoveBy(UIElement element, double dx, double dy, double seconds)
        {
            var path = GetTranslatePath(element);
            var storyboard = new Storyboard();
            var duration = new Duration(TimeSpan.FromSeconds(seconds));
            // Relative By values: two storyboards of dx 50 move the element 100 in total.
            var x = new DoubleAnimation { By = dx, Duration = duration };
            var y = new DoubleAnimation { By = dy, Duration = duration };
            Storyboard.SetTarget(x, element);
            Storyboard.SetTargetProperty(x, new PropertyPath(path + ".(TranslateTransform.X)"));
            Storyboard.SetTarget(y, element);
            Storyboard.SetTargetProperty(y, new PropertyPath(path + ".(TranslateTransform.Y)"));
            storyboard.Children.Add(x);
            storyboard.Children.Add(y);
            return storyboard;
        }

        /// <summary>
        /// 找到（没有则加上）控件的平移变换，返回它的属性路径
        /// </summary>
        private static string GetTranslatePath(UIElement element)
        {
            if (element.RenderTransform is TranslateTransform)
            {
                return "(UIElement.RenderTransform)";
            }
            var group = element.RenderTransform as TransformGroup;
            if (group == null)
            {
                group = new TransformGroup();
                // A non-identity transform already set is kept as the group's first child, so its
                // effect survives.
                if (element.RenderTransform != null && element.RenderTransform != Transform.Identity)
                {
                    group.Children.Add(element.RenderTransform);
                }
                element.RenderTransform = group;
            }
            // The first existing TranslateTransform is reused; a new one is appended, so it
            // applies after the group's other transforms.
            var translate = group.Children.OfType<TranslateTransform>().FirstOrDefault();
            if (translate == null)
            {
                translate = new TranslateTransform();
                group.Children.Add(translate);
            }
            // The index is baked into the path, e.g. "[1]" behind a ScaleTransform at index 0.
            return "(UIElement.RenderTransform).(TransformGroup.Children)[" + group.Children.IndexOf(translate) + "]";
        }
    }
}

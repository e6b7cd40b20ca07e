/*
 * Draws or erases a Path's stroke by animating StrokeDashOffset between the path's length,
 * measured in stroke-thickness units, and zero. When the Path loads, a dash pattern of one dash
 * and one equal gap is applied, with the offset set so only the gap shows; AutoStart then runs the
 * drawing animation. Setting Start to true draws the stroke after Delay, and setting it to false
 * erases it at once. Each run replaces the shared Storyboard field with a new storyboard. When
 * drawing finishes, ShowEndCommand runs and CallBackStoryBoard begins; when erasing finishes,
 * HideEndCommand runs.
 */
using Client.Common.Base;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// 路径动画的显示方式
    /// </summary>
    public class DrawPathBehavior : Behavior<System.Windows.Shapes.Path>
    {
        public static readonly DependencyProperty AutoStartProperty = DependencyProperty.Register("AutoStart", typeof(bool), typeof(DrawPathBehavior), new PropertyMetadata(false));

        /// <summary>
        /// 动画结束后自动消失
        /// </summary>
        public static readonly DependencyProperty AutoEndProperty = DependencyProperty.Register("AutoEnd", typeof(bool), typeof(DrawPathBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty CallBackStoryBoardProperty = DependencyProperty.Register("CallBackStoryBoard", typeof(Storyboard), typeof(DrawPathBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DelayProperty = DependencyProperty.Register("Delay", typeof(double), typeof(DrawPathBehavior), new PropertyMetadata(0.0));

        public static readonly DependencyProperty DuringProperty = DependencyProperty.Register("During", typeof(double), typeof(DrawPathBehavior), new PropertyMetadata(0.0));

        /// <summary>
        /// The callback fires only when the effective value changes, so assigning true twice in a
        /// row starts one drawing, not two. True runs Show and false runs Hide.
        /// </summary>
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register("Start", typeof(bool), typeof(DrawPathBehavior), new PropertyMetadata(false, (sender, e) =>
        {
            var be = sender as DrawPathBehavior;

            if (bool.Parse(e.NewValue.ToString()))
            {
                be.Show();
                var autoend = be.AutoEnd;
            }
            else
            {
                be.Hide();
            }
        }));

        public static readonly DependencyProperty ShowEndCommandProperty = DependencyProperty.Register("ShowEndCommand", typeof(ICommand), typeof(DrawPathBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty HideEndCommandProperty = DependencyProperty.Register("HideEndCommand", typeof(ICommand), typeof(DrawPathBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Holds the storyboard of the most recent Show or Hide; the completion handlers read this
        /// field to detach themselves.
        /// </summary>
        private Storyboard Storyboard= new Storyboard();

        /// <summary>
        /// 是否自动开始动画
        /// </summary>
        public bool AutoStart
        {
            get { return (bool)GetValue(AutoStartProperty); }
            set { SetValue(AutoStartProperty, value); }
        }

        public bool AutoEnd
        {
            get { return (bool)GetValue(AutoEndProperty); }
            set { SetValue(AutoEndProperty, value); }
        }

        public Storyboard CallBackStoryBoard
        {
            get { return (Storyboard)GetValue(CallBackStoryBoardProperty); }
            set { SetValue(CallBackStoryBoardProperty, value); }
        }

        /// <summary>
        /// 延时时间
        /// </summary>
        public double Delay
        {
            get { return (double)GetValue(DelayProperty); }
            set { SetValue(DelayProperty, value); }
        }

        /// <summary>
        /// 动画持续时间
        /// </summary>
        public double During
        {
            get { return (double)GetValue(DuringProperty); }
            set { SetValue(DuringProperty, value); }
        }

        /// <summary>
        /// 开始动画
        /// </summary>
        public bool Start
        {
            get { return (bool)GetValue(StartProperty); }
            set { SetValue(StartProperty, value); }
        }

        /// <summary>
        /// 显示
        /// </summary>
        private void Show()
        {
            // 为了防止先前的再未结束，而生成了新的RadStoryBoard
            Storyboard = new Storyboard();
            // InitShowAnimation already sets the Path's StrokeDashOffset to the hidden value
            // through CalcDashToHidden, so the stroke stays hidden while
            // PrismAsyncHelper.DelayAction defers Begin by Delay.
            Storyboard.Children.Add(InitShowAnimation(AssociatedObject));
            // Completed is attached before Begin is scheduled, so the completion cannot be missed
            // even with a Delay of 0.
            Storyboard.Completed += Show_Completed;
            PrismAsyncHelper.DelayAction(() =>
            {
                Storyboard.Begin();
            }, Delay);
        }

        /// <summary>
        /// 消失
        /// </summary>
        private void Hide()
        {
            // 为了防止先前的再未结束，而生成了新的RadStoryBoard
            Storyboard = new Storyboard();
            // Hide ignores Delay and starts immediately; its animation always lasts a fixed 2
            // seconds, whatever During is.
            Storyboard.Children.Add(InitHideAnimation(AssociatedObject));
            Storyboard.Completed += Hide_Completed;
            Storyboard.Begin();
        }

        private void Hide_Completed(object sender, EventArgs e)
        {
            // The command gets a null parameter; the handler then detaches from whichever
            // storyboard the field holds at that moment.
            HideEndCommand?.Execute(null);
            Storyboard.Completed -= Hide_Completed;
        }

        private void Show_Completed(object sender, EventArgs e)
        {
            try
            {
                // Any exception from ShowEndCommand or CallBackStoryBoard is caught and logged
                // with its message, so it does not escape the Completed event.
                Storyboard.Completed -= Show_Completed;
                ShowEndCommand?.Execute(null);

                CallBackStoryBoard?.Begin();
            }
            catch (Exception ex)
            {
                Lib.Log.Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds two keyframes on StrokeDashOffset: the full normalized length at 0 s, easing with
        /// QuarticEase in-out to 0 at During seconds. For example, a length of 100 and a During of
        /// 1.5 give offset 100 at 0 s and 0 at 1.5 s, revealing the whole stroke.
        /// </summary>
        private DoubleAnimationUsingKeyFrames InitShowAnimation(Path path)
        {
            //定义动画
            DoubleAnimationUsingKeyFrames _groupAnimation = new DoubleAnimationUsingKeyFrames();
            string _groupAnimationProperty = "StrokeDashOffset";
            _groupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(CalcDashToHidden(), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));

            // A During of 0, the default, falls back to 2 seconds; any other value is used as
            // given.
            var during = During == 0 ? 2 : During;
            // When the cached IsZero flag is true, the duration shrinks to 0.001 seconds, so the
            // stroke appears almost at once.
            if (Client.Service.StaticService.CacheService.Current.IsZero)
            {
                during = 0.001;
            }

            _groupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(during)), new QuarticEase() { EasingMode = EasingMode.EaseInOut }));
            Storyboard.SetTargetProperty(_groupAnimation, new PropertyPath(_groupAnimationProperty));
            Storyboard.SetTarget(_groupAnimation, path);

            return _groupAnimation;
        }

        /// <summary>
        /// The reverse of the show animation: offset 0 at the start, easing to the full length at 2
        /// s, which hides the stroke again.
        /// </summary>
        private DoubleAnimationUsingKeyFrames InitHideAnimation(Path path)
        {
            //定义动画
            DoubleAnimationUsingKeyFrames _groupAnimation = new DoubleAnimationUsingKeyFrames();
            string _groupAnimationProperty = "StrokeDashOffset";
            _groupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            _groupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(CalcDashToHidden(), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2)), new QuarticEase() { EasingMode = EasingMode.EaseInOut }));
            Storyboard.SetTargetProperty(_groupAnimation, new PropertyPath(_groupAnimationProperty));
            Storyboard.SetTarget(_groupAnimation, path);

            return _groupAnimation;
        }

        /// <summary>
        /// 计算虚线和虚空的间隔，并返回动画起始值
        /// </summary>
        /// <returns></returns>
        private double CalcDashToHidden()
        {
            //这里计算出的proximateLength是近似长度，但误差总是保持在规定的范围内，这里的误差大约在0.006
            double proximateLength = GetProximateLength(AssociatedObject.Data) / AssociatedObject.StrokeThickness;//计算出规范化的长度
            // The length is divided by StrokeThickness because WPF measures StrokeDashArray and
            // StrokeDashOffset in multiples of the stroke thickness. Example: a flattened length
            // of 200 with thickness 4 gives 50, so the dash array becomes {50, 50}. An offset of
            // 50 shifts the dash fully off the path and leaves only gap; an offset of 0 shows the
            // whole dash. A thickness of 0 makes the value infinity, or NaN for a zero length.
            // Every call hides the stroke as a side effect.
            AssociatedObject.StrokeDashOffset = proximateLength;
            AssociatedObject.StrokeDashArray = new DoubleCollection(new double[] { proximateLength, proximateLength });
            return proximateLength;
        }

        /// <summary>
        /// AssociatedObject 加载的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // The stroke is hidden on load even when AutoStart is false, so the path stays
            // invisible until Start becomes true.
            CalcDashToHidden();

            if (AutoStart)
                Show();
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Setup waits for Loaded, where CalcDashToHidden reads the Path's Data and
            // StrokeThickness.
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Only the Loaded handler is removed; a storyboard that is already running keeps
            // going.
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        /// <summary>
        /// Flattens the geometry so curves become straight polyline pieces, then adds up the
        /// lengths of those pieces. Each figure restarts from its own StartPoint, so the jump
        /// between figures is not counted. Example: a figure starting at (0,0) with polyline points
        /// (3,4) and (3,10) gives 5 + 6 = 11.
        /// </summary>
        private static double GetProximateLength(Geometry geometry)
        {
            PathGeometry flattenedPathGeometry = geometry.GetFlattenedPathGeometry();
            double length = 0;
            foreach (var pathFigure in flattenedPathGeometry.Figures)
            {
                Point startPoint = pathFigure.StartPoint;
                foreach (var pathSegment in pathFigure.Segments)
                {
                    //这里使用了广义上的FlattenedPathGeometry，所以只会出现直线段
                    if (pathSegment is PolyLineSegment segment)
                    {
                        foreach (Point point in segment.Points)
                        {
                            length += ProximateDistance(startPoint, point);
                            startPoint = point;
                        }
                    }
                    else if (pathSegment is LineSegment seg)
                    {
                        length += ProximateDistance(startPoint, seg.Point);
                        startPoint = seg.Point;
                    }
                }
            }
            return length;

            double ProximateDistance(Point p1, Point p2)
            {
                // Plain Euclidean distance between two points.
                return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
            }
        }

        /// <summary>
        /// 显示动画完成命令
        /// </summary>
        public ICommand ShowEndCommand {
            get => (ICommand)GetValue(ShowEndCommandProperty);
            set => SetValue(ShowEndCommandProperty, value);
        }

        /// <summary>
        /// 隐藏动画完成命令
        /// </summary>
        public ICommand HideEndCommand
        {
            get => (ICommand)GetValue(HideEndCommandProperty);
            set => SetValue(HideEndCommandProperty, value);
        }
    }
}

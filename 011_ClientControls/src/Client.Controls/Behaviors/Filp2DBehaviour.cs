/*
 * Flips a panel between two of its children by animating the ScaleX of each child's first
 * ScaleTransform, so one child squeezes to nothing before the other widens. On Loaded, the
 * children at indexes 1 and 2 become FirstChild and SecondChild. Changing ToFilp to true shrinks
 * FirstChild and then grows SecondChild; changing it to false reverses this and collapses
 * SecondChild when done. Both flips must run after Loaded has filled in the two children.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Client.Controls.Behaviors
{
    /// <summary>
    /// 二维翻转
    /// </summary>
    public class Filp2DBehaviour : Behavior<Panel>
    {
        public static readonly DependencyProperty FirstChildProperty = DependencyProperty.Register("FirstChild", typeof(FrameworkElement), typeof(Filp2DBehaviour), new PropertyMetadata(null));
        public static readonly DependencyProperty SecondChildProperty = DependencyProperty.Register("SecondChild", typeof(FrameworkElement), typeof(Filp2DBehaviour), new PropertyMetadata(null));
        /// <summary>
        /// Runs only when ToFilp changes value, so the first flip needs a change away from the
        /// default false; a true value flips to SecondChild, and a false value flips back.
        /// </summary>
        public static readonly DependencyProperty ToFilpProperty = DependencyProperty.Register("ToFilp", typeof(bool), typeof(Filp2DBehaviour), new PropertyMetadata(false, new PropertyChangedCallback((sen,arg)=> {
            var toFilp = bool.Parse(arg.NewValue.ToString());
            if (toFilp)
            {
                var behavior = sen as Filp2DBehaviour;
                behavior.ToFilpActionTrue();
            }
            else
            {
                var behavior = sen as Filp2DBehaviour;
                behavior.ToFilpActionFalse();
            }
        })));

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 0 is skipped, so the panel needs at least three children; fewer makes the
            // indexer throw. A child that is not a FrameworkElement becomes null.
            FirstChild = AssociatedObject.Children[1] as FrameworkElement;
            SecondChild = AssociatedObject.Children[2] as FrameworkElement;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Clearing the references means a later flip has no targets until they are set again.
            FirstChild = null;
            SecondChild = null;
        }

        /// <summary>
        /// 面板翻转成第二个面板
        /// </summary>
        public void ToFilpActionTrue()
        {
            // Targets ScaleX of the first entry in a TransformGroup used as the child's
            // RenderTransform; each child must carry that structure, with a ScaleTransform at
            // index 0, or the storyboard cannot resolve its target.
            var path = "(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)";
            //定义动画
            string testGroupAnimationProperty = path;
            DoubleAnimationUsingKeyFrames testGroupAnimation = new DoubleAnimationUsingKeyFrames();
            // First child timeline: ScaleX goes from 0.65 at 0 s to 0 at 0.2 s, then holds 0 until
            // 0.4 s.
            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0.65, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));    //第一参数为时间点定义的值，KeyTime是时间的定义方式，可以以线性时间或者相对时间来定义
            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.2))));

            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4))));
            //创建故事板
            Storyboard testStoryboard = new Storyboard();
            testStoryboard.Children.Add(testGroupAnimation);
            Storyboard.SetTargetProperty(testGroupAnimation, new PropertyPath(testGroupAnimationProperty));
            Storyboard.SetTarget(testGroupAnimation, FirstChild);

            //第二个
            DoubleAnimationUsingKeyFrames testGroupAnimation2 = new DoubleAnimationUsingKeyFrames();
            // Second child timeline: ScaleX holds 0 until 0.2 s, then widens to 1 by 0.4 s. The
            // two halves never overlap, which gives the flip effect.
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));    //第一参数为时间点定义的值，KeyTime是时间的定义方式，可以以线性时间或者相对时间来定义
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.2))));
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4))));
            testStoryboard.Children.Add(testGroupAnimation2);
            Storyboard.SetTargetProperty(testGroupAnimation2, new PropertyPath(testGroupAnimationProperty));
            Storyboard.SetTarget(testGroupAnimation2, SecondChild);

            // SecondChild is made visible before its growth starts; only the reverse flip
            // collapses it again.
            SecondChild.Visibility = Visibility.Visible;
            // The storyboard begins with the panel as its containing object. With the default
            // HoldEnd fill, each child keeps its final ScaleX after the storyboard ends.
            testStoryboard.Begin(AssociatedObject);
        }

        /// <summary>
        /// 面板翻转成第一个面板
        /// </summary>
        public void ToFilpActionFalse()
        {
            var path = "(UIElement.RenderTransform).(TransformGroup.Children)[0].(ScaleTransform.ScaleX)";
            //定义动画
            string testGroupAnimationProperty = path;
            DoubleAnimationUsingKeyFrames testGroupAnimation = new DoubleAnimationUsingKeyFrames();
            //第一个
            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));    //第一参数为时间点定义的值，KeyTime是时间的定义方式，可以以线性时间或者相对时间来定义
            // Reverse timing: the first child stays at 0 until 0.2 s and then returns to 0.65 by
            // 0.4 s, while the second shrinks from 1 to 0 during the first 0.2 s.
            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.2))));
            testGroupAnimation.KeyFrames.Add(new EasingDoubleKeyFrame(0.65, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4))));

            //创建故事板
            Storyboard testStoryboard = new Storyboard();
            testStoryboard.Children.Add(testGroupAnimation);
            Storyboard.SetTargetProperty(testGroupAnimation, new PropertyPath(testGroupAnimationProperty));
            Storyboard.SetTarget(testGroupAnimation, FirstChild);
            //第二个
            DoubleAnimationUsingKeyFrames testGroupAnimation2 = new DoubleAnimationUsingKeyFrames();
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));    //第一参数为时间点定义的值，KeyTime是时间的定义方式，可以以线性时间或者相对时间来定义
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.2))));
            testGroupAnimation2.KeyFrames.Add(new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4))));
            testStoryboard.Children.Add(testGroupAnimation2);
            Storyboard.SetTargetProperty(testGroupAnimation2, new PropertyPath(testGroupAnimationProperty));
            Storyboard.SetTarget(testGroupAnimation2, SecondChild);
            // Each call builds a new storyboard, so this handler is attached to a different
            // instance every time.
            testStoryboard.Completed += ToFilpActionFalse_Completed;
            testStoryboard.Begin(AssociatedObject);
        }

        private void ToFilpActionFalse_Completed(object sender, EventArgs e)
        {
            // SecondChild is collapsed only after the reverse animation has fully shrunk it.
            SecondChild.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 第一个控件
        /// </summary>
        public FrameworkElement FirstChild
        {
            get => (FrameworkElement)GetValue(FirstChildProperty);
            set => SetValue(FirstChildProperty, value);
        }

        /// <summary>
        /// 第二个控件
        /// </summary>
        public FrameworkElement SecondChild
        {
            get => (FrameworkElement)GetValue(SecondChildProperty);
            set => SetValue(SecondChildProperty, value);
        }

        /// <summary>
        /// 是否执行翻动
        /// </summary>
        public bool ToFilp
        {
            get => (bool)GetValue(ToFilpProperty);
            set => SetValue(ToFilpProperty, value);
        }
    }
}

/*
 * Animates the attached element in a repeating sweep across the width of the AttchedElement
 * companion, and lets callers interrupt or resume the sweep. Loaded records the element's width
 * and starts the loop; each pass builds a fresh storyboard that rotates and moves the element, and
 * its Completed handler builds and starts the next. OverMouse pauses the loop and plays a short
 * collapse, and LeaveMouse starts a pass that also restores the recorded width. The element's
 * RenderTransform must be a TransformGroup with a RotateTransform at index 2 and a
 * TranslateTransform at index 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Prism.Events;
using Prism.Mvvm;
namespace Client.Controls.Behaviors {
    public class SplashButtonBehavior : Behavior<FrameworkElement> {
        /// <summary>
        /// Shared generator for the angle picks in GetAngleValue.
        /// </summary>
        private Random Random = new Random();
        /// <summary>
        /// Current sweep storyboard. SetStoryBoard replaces it on each pass, and OverMouse and the
        /// hover storyboard's Completed act on whichever instance it holds at that moment.
        /// </summary>
        private Storyboard Storyboard= new Storyboard();
        /// <summary>
        /// Angle picked by the previous GetAngleValue call, used to avoid the same pick twice in a
        /// row.
        /// </summary>
        private double lastangle;
     
        /// <summary>
        /// Width of the element when it loaded; the leave and hover storyboards animate Width back
        /// to this value.
        /// </summary>
        private double OldWidth;

        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;

        
        }

        public static readonly DependencyProperty AttchedElementProperty =
DependencyProperty.Register("AttchedElement", typeof(FrameworkElement), typeof(SplashButtonBehavior), new PropertyMetadata(null, delegate (DependencyObject s, DependencyPropertyChangedEventArgs e) {
    var controller = s as SplashButtonBehavior;
    if (controller != null) {
        var compiler = e.NewValue as FrameworkElement;
    }
}));

        /// <summary>
        /// Element whose ActualWidth sets the sweep distance and duration; while it is null no
        /// storyboard is built.
        /// </summary>
        public FrameworkElement AttchedElement {
            get => (FrameworkElement)GetValue(AttchedElementProperty);
            set => SetValue(AttchedElementProperty, value);
        }


        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
            // Read on Loaded because ActualWidth is only measured once layout has run.
            OldWidth = AssociatedObject.ActualWidth;
            SetStoryBoard(false);
        }

        private double GetAngleValue() {
            var list = new List<double>() {
                30,-30,
                60,-60};
               // Picks one of the four angles; if it repeats lastangle, one of the other three is
               // picked instead.
               var angle = list[Random.Next(0, 4)];
      
            if (angle == lastangle) {
                var removeid = list.IndexOf(list.First(x => x == lastangle));
                angle = list.Except(new List<double>() {
            lastangle}).ToList()[Random.Next(0,3)];
            }
            lastangle = angle;
            return 30;
        }

        private void SetStoryBoard(bool iswidth) {
           
            // Without a companion element nothing is built, so the loop does not start.
            if (AttchedElement != null)
            {
                Storyboard = new Storyboard();
                // Duration is one second per 100 units of companion width, rounded with
                // Math.Round's default round-half-to-even rule: 300 gives 3 s, 250 gives 2 s and
                // 350 gives 4 s.
                double time = Math.Round((AttchedElement.ActualWidth) / 100);
                DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
                // A normal pass sets the rotation at time zero. A leave pass reaches it at the end
                // of the duration, so the element turns gradually from where the hover storyboard
                // left it.
                if (!iswidth) {
                    animation.KeyFrames.Add(new EasingDoubleKeyFrame {
                        KeyTime = TimeSpan.FromSeconds(0),
                        Value =-GetAngleValue()
                    });
                }
                else {
                    animation.KeyFrames.Add(new EasingDoubleKeyFrame {
                        KeyTime = TimeSpan.FromSeconds(time),
                        Value = -GetAngleValue()
                    });
                }

                Storyboard.SetTargetProperty(
                    animation,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(RotateTransform.Angle)"));

                Storyboard.SetTarget(animation, AssociatedObject);
                DoubleAnimationUsingKeyFrames animationwidth = new DoubleAnimationUsingKeyFrames();
                // A normal pass jumps X to minus half the companion width at the start and slides
                // to the full width; with a companion 300 wide over 3 s that is -150 to 300. A
                // leave pass has no start frame, so X moves from its current value.
                if (!iswidth) {
                    animationwidth.KeyFrames.Add(new EasingDoubleKeyFrame {
                        KeyTime = TimeSpan.FromSeconds(0),
                        Value = -AttchedElement.ActualWidth / 2
                    });
                }
                animationwidth.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value =AttchedElement.ActualWidth
                });
                Storyboard.SetTargetProperty(
                    animationwidth,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));

                Storyboard.SetTarget(animationwidth, AssociatedObject);

                DoubleAnimationUsingKeyFrames animationwidth2 = new DoubleAnimationUsingKeyFrames();
                animationwidth2.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(0),
                    Value = 1
                });
                Storyboard.SetTargetProperty(
                    animationwidth2,new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
                Storyboard.SetTarget(animationwidth2, AssociatedObject);


                DoubleAnimationUsingKeyFrames animationOpacity = new DoubleAnimationUsingKeyFrames();
                animationOpacity.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(0),
                    Value = 0
                }) ;
               
                animationOpacity.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = 0.35
                });
                Storyboard.SetTargetProperty(
                    animationOpacity,new PropertyPath("(UIElement.Opacity)"));
                Storyboard.SetTarget(animationOpacity, AssociatedObject);
                // Only a leave pass animates Width back to OldWidth, undoing the collapse from
                // SetOverStory.
                if (iswidth) {
                    DoubleAnimationUsingKeyFrames animationwidth3 = new DoubleAnimationUsingKeyFrames();
                    animationwidth3.KeyFrames.Add(new EasingDoubleKeyFrame {
                        KeyTime = TimeSpan.FromSeconds(time),
                        Value = OldWidth
                    });
                    Storyboard.SetTargetProperty(
                        animationwidth3,new PropertyPath("(FrameworkElement.Width)"));
                    Storyboard.SetTarget(animationwidth3, AssociatedObject);
                    Storyboard.Children.Add(animationwidth3);
                }
                Storyboard.Children.Add(animation);
                Storyboard.Children.Add(animationwidth);
                // Completed keeps the loop going; the handler detaches itself before SetStoryBoard
                // replaces the field.
                Storyboard.Completed +=Storyboard_Completed;

                // Pause and Stop elsewhere are called with the same element that is passed here.
                Storyboard.Begin(AssociatedObject);
            }
        }

        void Storyboard_Completed(object sender, EventArgs e) {
            // Runs while the field still holds the finished storyboard, so this removes the
            // handler from that instance and not from the next one.
            Storyboard.Completed -= Storyboard_Completed;
            SetStoryBoard(false);
        }

        private void SetOverStory() {
            if (AttchedElement != null) {
                // A local storyboard plays the collapse, so the paused sweep in the field is not
                // replaced.
                var storyboard = new Storyboard();
                // Within 0.4 s the rotation and X return to 0 and Width reaches OldWidth; then
                // Width shrinks to 0 by 0.8 s.
                double time = 0.4;

                DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();

                animation.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = 0
                });

                // These are static Storyboard calls resolved through the type name; they only tag
                // each animation, which is then added to the local storyboard below.
                Storyboard.SetTargetProperty(
                    animation,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(RotateTransform.Angle)"));
                Storyboard.SetTarget(animation, AssociatedObject);


                DoubleAnimationUsingKeyFrames animation2 = new DoubleAnimationUsingKeyFrames();
                animation2.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = 0
                });
                Storyboard.SetTargetProperty(
                    animation2,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
                Storyboard.SetTarget(animation2, AssociatedObject);


             

                DoubleAnimationUsingKeyFrames animation3 = new DoubleAnimationUsingKeyFrames();

                animation3.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = OldWidth
                });

                animation3.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time*2),
                    Value = 0
                });

                Storyboard.SetTargetProperty(
                    animation3,new PropertyPath("(FrameworkElement.Width)"));
                Storyboard.SetTarget(animation3, AssociatedObject);

                storyboard.Children.Add(animation);
                storyboard.Children.Add(animation2);
                storyboard.Children.Add(animation3);
                // Declared before it is assigned so the lambda can remove itself. When the
                // collapse ends, it stops the paused sweep storyboard held in the field.
                EventHandler completed = null;
                completed = (sender, e) => {
                    storyboard.Completed -= completed;
                    Storyboard.Stop(AssociatedObject);
                };
                storyboard.Completed += completed;
                storyboard.Begin(AssociatedObject);
            }
        }
        /// <summary>
        /// Builds the same 0.4 s return-and-collapse sequence as SetOverStory and, like it, stops
        /// the sweep storyboard in the field when it ends.
        /// </summary>
        private void SetLeaveStory() {
            if (AttchedElement != null) {
                var storyboard = new Storyboard();
                double time = 0.4;
                DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();

                animation.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = 0
                });

                Storyboard.SetTargetProperty(
                    animation,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(RotateTransform.Angle)"));
                Storyboard.SetTarget(animation, AssociatedObject);


                DoubleAnimationUsingKeyFrames animation2 = new DoubleAnimationUsingKeyFrames();
                animation2.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = 0
                });
                Storyboard.SetTargetProperty(
                    animation2,
                    new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
                Storyboard.SetTarget(animation2, AssociatedObject);

              

                DoubleAnimationUsingKeyFrames animation3 = new DoubleAnimationUsingKeyFrames();

                animation3.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time),
                    Value = OldWidth
                });

                animation3.KeyFrames.Add(new EasingDoubleKeyFrame {
                    KeyTime = TimeSpan.FromSeconds(time*2),
                    Value = 0
                });

                Storyboard.SetTargetProperty(
                    animation3, new PropertyPath("(FrameworkElement.Width)"));
                Storyboard.SetTarget(animation3, AssociatedObject);

                storyboard.Children.Add(animation);
                storyboard.Children.Add(animation2);
                storyboard.Children.Add(animation3);
                EventHandler completed = null;
                completed = (sender, e) => {
                    storyboard.Completed -= completed;
                    Storyboard.Stop(AssociatedObject);
                };
                storyboard.Completed += completed;
                storyboard.Begin(AssociatedObject);
            }
        }

        public void OverMouse() {

            if (Storyboard!=null)
            {
                // Freezes the sweep where it is, then plays the collapse from that point.
                Storyboard.Pause(AssociatedObject);
                SetOverStory();
            }
        }

        public void LeaveMouse() {
            if (Storyboard != null) {
                // Starts a leave pass, which restores rotation, position and width, and then
                // resumes the normal loop through its Completed handler.
                SetStoryBoard(true);
            }
        }

     
    }
}

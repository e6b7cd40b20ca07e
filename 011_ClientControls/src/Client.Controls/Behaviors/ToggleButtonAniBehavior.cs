/*
 * Plays a Storyboard on a target element when a toggle button is checked or unchecked. All wiring
 * happens in the Parent change callback, which reads Root and CheckStoryboard from the same
 * behavior instance. OnAttached only calls the base, so the associated element itself plays no
 * part.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Client.Controls.Behaviors
{
    public class ToggleButtonAniBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        public static readonly DependencyProperty ParentProperty =
           DependencyProperty.Register("Parent", typeof(System.Windows.Controls.Primitives.ToggleButton), typeof(ToggleButtonAniBehavior), new PropertyMetadata(null, (sender, arg) =>
           {
               // Nothing is wired unless Root is already set when Parent is assigned, so Root must
               // be given a value before Parent.
               if (arg.NewValue != null)
               {
                   var radioButton = arg.NewValue as System.Windows.Controls.Primitives.ToggleButton;
                   if (radioButton != null)
                   {
                       var be = sender as ToggleButtonAniBehavior;
                       if (be.Root != null)
                       {                            
                           // The Checked and Unchecked handlers are added inside Loaded, so
                           // another pair is added each time the button raises Loaded.
                           // CheckStoryboard is read when the event fires, so a later assignment
                           // is still used, and a null value makes the handler do nothing.
                           radioButton.Loaded += (sender0, e4) =>
                           {
                               radioButton.Checked += (sender2, e2) =>
                               {
                                   be.CheckStoryboard?.Begin(be.Root);
                               };
                               radioButton.Unchecked += (sender3, e3) =>
                               {
                                   be.CheckStoryboard?.Begin(be.Root);
                               };
                           };
                       }
                   }
               }
           }));

        public System.Windows.Controls.Primitives.ToggleButton Parent
        {
            get => (System.Windows.Controls.Primitives.ToggleButton)GetValue(ParentProperty);
            set => SetValue(ParentProperty, value);
        }

        /// <summary>
        /// Passed to Begin as the containing object, so target names in the storyboard resolve
        /// against this element's name scope.
        /// </summary>
        public static readonly DependencyProperty RootProperty =
            DependencyProperty.Register("Root", typeof(FrameworkElement), typeof(ToggleButtonAniBehavior), new PropertyMetadata(null));

        public FrameworkElement Root
        {
            get => (FrameworkElement)GetValue(RootProperty);
            set => SetValue(RootProperty, value);
        }

        public static readonly DependencyProperty CheckStoryboardProperty =
            DependencyProperty.Register("CheckStoryboard", typeof(Storyboard), typeof(ToggleButtonAniBehavior), new PropertyMetadata(null));

        public Storyboard CheckStoryboard
        {
            get => (Storyboard)GetValue(CheckStoryboardProperty);
            set => SetValue(CheckStoryboardProperty, value);
        }

        public static readonly DependencyProperty UncheckedStoryboardProperty =
            DependencyProperty.Register("UncheckedStoryboard", typeof(Storyboard), typeof(ToggleButtonAniBehavior), new PropertyMetadata(null));

        public Storyboard UncheckedStoryboard
        {
            get => (Storyboard)GetValue(UncheckedStoryboardProperty);
            set => SetValue(UncheckedStoryboardProperty, value);
        }
    }
}

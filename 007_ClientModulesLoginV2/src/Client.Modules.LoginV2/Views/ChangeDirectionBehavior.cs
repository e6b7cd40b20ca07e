/*
 * Lets markup set which way a TransitionPresenter's transition rotates. When RotateDirection
 * changes, the new value is written to the presenter's Transition, but only if that transition is
 * a RotateTransition. Nothing is pushed on attach, so only changes made while the behavior is
 * attached take effect.
 */
using Client.Common.Transition;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Modules.LoginV2.Views
{
    public class ChangeDirectionBehavior : Behavior<TransitionPresenter>
    {

        public static readonly DependencyProperty RotateDirectionProperty =
        DependencyProperty.Register("RotateDirection", typeof(RotateDirection), typeof(ChangeDirectionBehavior), new PropertyMetadata(RotateDirection.StartToEnd, (sender, e) =>
        {
            if (e.OldValue != e.NewValue)
            {
                // AssociatedObject is null until the behavior is attached, so a change made before
                // then is dropped, not queued.
                TransitionPresenter tp = (sender as ChangeDirectionBehavior).AssociatedObject;
                if (tp != null)
                {
                    var trans = tp.Transition as RotateTransition;
                    if (trans != null)
                    {
                        trans.Direction = (RotateDirection)e.NewValue;
                    }
                }
            }
        }));

        public RotateDirection RotateDirection
        {
            get
            {
                return (RotateDirection)base.GetValue(RotateDirectionProperty);
            }
            set
            {
                base.SetValue(RotateDirectionProperty, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}

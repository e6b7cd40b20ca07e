/*
 * Forwards bindable values from markup onto a separate element held in TransitionPresenter, not
 * onto the element the behavior is attached to. Height and width go to that element directly, and
 * the expand flags go to properties on its DataContext. UIModel, IsMin and RotateDirection act
 * only when the element is a TransitionPresenter, setting its Content or its RotateTransition.
 * Each value is applied only from its own change callback, so TransitionPresenter must be set
 * before the others change; its empty callback does not re-apply earlier values.
 */
using Client.Common.Transition;
using Client.Controls.Base;
using Client.EntityModels.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Client.Modules.LoginV2.Views
{
    public class TpBehaviour : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty TransitionPresenterProperty =
                 DependencyProperty.Register("TransitionPresenter", typeof(FrameworkElement), typeof(TpBehaviour), new PropertyMetadata(null, (sender, e) =>
                 {
                 }));
        public static readonly DependencyProperty TPHeightProperty =
         DependencyProperty.Register("TPHeight", typeof(double), typeof(TpBehaviour), new PropertyMetadata(0.0, (sender, e) =>
         {
             // If TransitionPresenter is still null, the height stays only in TPHeight. The
             // element picks it up only on a later TPHeight change.
             FrameworkElement tp = (sender as TpBehaviour).TransitionPresenter;
             if (tp != null)
             {
                 tp.Height = double.Parse(e.NewValue.ToString());
             }
         }));
        public static readonly DependencyProperty TPWidthProperty =
         DependencyProperty.Register("TPWidth", typeof(double), typeof(TpBehaviour), new PropertyMetadata(0.0, (sender, e) =>
         {
             FrameworkElement tp = (sender as TpBehaviour).TransitionPresenter;
             if (tp != null)
             {
                 // As with height, the width is applied only if a target element is already set.
                 tp.Width = double.Parse(e.NewValue.ToString());
             }
         }));
        public static readonly DependencyProperty IsExpandRightProperty =
        DependencyProperty.Register("IsExpandRight", typeof(bool), typeof(TpBehaviour), new PropertyMetadata(false, (sender, e) =>
        {
            FrameworkElement tp = (sender as TpBehaviour).TransitionPresenter;
            // The DataContext is reached through dynamic and resolved at run time. It must be
            // non-null and expose a settable IsExpandRight property that accepts a bool, or the
            // assignment throws.
            if (tp != null)
            {
                ((dynamic)tp.DataContext).IsExpandRight = (bool)e.NewValue;
            }
        }));
        public static readonly DependencyProperty IsExpandLeftProperty =
        DependencyProperty.Register("IsExpandLeft", typeof(bool), typeof(TpBehaviour), new PropertyMetadata(false, (sender, e) =>
        {
            FrameworkElement tp = (sender as TpBehaviour).TransitionPresenter;
            // Same run-time requirement as IsExpandRight, here for an IsExpandLeft property on the
            // DataContext.
            if (tp != null)
            {
                ((dynamic)tp.DataContext).IsExpandLeft = (bool)e.NewValue;
            }
        }));
        public static readonly DependencyProperty UIModelProperty =
         DependencyProperty.Register("UIModel", typeof(UIModel), typeof(TpBehaviour), new PropertyMetadata(null, (sender, e) =>
         {
             // The as cast yields null for any other element type; in that case UIModel is kept
             // but not shown.
             TransitionPresenter tp = (sender as TpBehaviour).TransitionPresenter as TransitionPresenter;
             if (tp != null)
             {
                 // A null UIModel clears the presenter's Content.
                 tp.Content = e.NewValue;
             }
         }));
        /// <summary>
        /// Nullable, so FileType can be unset. It has no change callback and is held only as a
        /// bindable value.
        /// </summary>
        public static readonly DependencyProperty FileTypeProperty =
        DependencyProperty.Register("FileType", typeof(TransFileType?), typeof(TpBehaviour), new PropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Changing IsMin sets the Min flag of the presenter's RotateTransition; other transition
        /// types are left as they are.
        /// </summary>
        public static readonly DependencyProperty IsMinProperty =
       DependencyProperty.Register("IsMin", typeof(bool), typeof(TpBehaviour), new PropertyMetadata(false, (sender, e) =>
       {
           if (e.OldValue != e.NewValue)
           {
               TransitionPresenter tp = (sender as TpBehaviour).TransitionPresenter as TransitionPresenter;
               if (tp != null)
               {
                   var trans = tp.Transition as RotateTransition;
                   if (trans != null)
                   {
                       trans.Min = (bool)e.NewValue;
                   }
               }
           }
       }));
        /// <summary>
        /// The default EndtoStart differs from ChangeDirectionBehavior's StartToEnd. Callbacks fire
        /// only on change, so the default itself is never written to the transition. The transition
        /// keeps its own direction until RotateDirection is set to a different value.
        /// </summary>
        public static readonly DependencyProperty RotateDirectionProperty =
        DependencyProperty.Register("RotateDirection", typeof(RotateDirection), typeof(TpBehaviour), new PropertyMetadata(RotateDirection.EndtoStart, (sender, e) =>
        {
            if (e.OldValue != e.NewValue)
            {
                TransitionPresenter tp = (sender as TpBehaviour).TransitionPresenter as TransitionPresenter;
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

        /// <summary>
        /// The element the other properties act on. It is separate from AssociatedObject, which
        /// only gets the Loaded subscription.
        /// </summary>
        public FrameworkElement TransitionPresenter
        {
            get
            {
                return (FrameworkElement)base.GetValue(TransitionPresenterProperty);
            }
            set
            {
                base.SetValue(TransitionPresenterProperty, value);
            }
        }
        public double TPHeight
        {
            get
            {
                return (double)base.GetValue(TPHeightProperty);
            }
            set
            {
                base.SetValue(TPHeightProperty, value);
            }
        }
        public double TPWidth
        {
            get
            {
                return (double)base.GetValue(TPWidthProperty);
            }
            set
            {
                base.SetValue(TPWidthProperty, value);
            }
        }
        public bool IsExpandRight
        {
            get
            {
                return (bool)base.GetValue(IsExpandRightProperty);
            }
            set
            {
                base.SetValue(IsExpandRightProperty, value);
            }
        }
        public bool IsExpandLeft
        {
            get
            {

                return (bool)base.GetValue(IsExpandLeftProperty);
               
            }
            set
            {
                base.SetValue(IsExpandLeftProperty, value);
            }
        }
        public UIModel UIModel
        {
            get
            {
                return (UIModel)base.GetValue(UIModelProperty);
            }
            set
            {
                base.SetValue(UIModelProperty, value);
            }
        }
        public TransFileType? FileType
        {
            get
            {
                return (TransFileType?)base.GetValue(FileTypeProperty);
            }
            set
            {
                base.SetValue(FileTypeProperty, value);
            }
        }
        public bool IsMin
        {
            get
            {
                return (bool)base.GetValue(IsMinProperty);
            }
            set
            {
                base.SetValue(IsMinProperty, value);
            }
        }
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

            // Subscribed here and removed in OnDetaching, so the behavior does not keep handling
            // Loaded for an element it has left.
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;

        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

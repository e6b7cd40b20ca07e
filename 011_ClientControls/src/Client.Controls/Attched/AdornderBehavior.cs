/*
 * Once its element has loaded, the behavior decides whether the element's adorner is shown. If the
 * element has no adorner yet, it copies the behavior's Angle and AdornerMargin onto the element as
 * AdornerAttched attached properties and then adds a NotifyAdorner. Visibility comes from
 * CacheService.Current.ShowAdorner when FromStatic is true, which is the default, and from the
 * behavior's own ShowAdorner otherwise. Later changes to ShowAdorner or Angle reach the element
 * through property-changed callbacks, so after load the adorner follows bindings on the behavior.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Interactivity;

namespace Client.Controls.Attched
{
    public class AdornderBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // The work waits for Loaded because AdornerLayer.GetAdornerLayer finds a layer only
            // once the element is in the visual tree; before that, SetAdorner would return without
            // adding anything.
            AssociatedObject.Loaded += AssociatedObject_Loaded;

        }


        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
           if (FromStatic)
            {
                AdornerAttched.SetIsShowAdorner(AssociatedObject, CacheService.Current.ShowAdorner);
            }
            else
            {
                AdornerAttched.SetIsShowAdorner(AssociatedObject, ShowAdorner);
            }
            // Loaded can fire more than once for the same element, and this null check keeps a
            // second NotifyAdorner from being stacked on it; GetAdorner reports only the first
            // adorner on the element.
            if (AdornerAttched.GetAdorner(AssociatedObject) == null)
            {
                // Angle and margin are set on the element before the NotifyAdorner is built,
                // because its constructor reads both from the element to place its content.
                AdornerAttched.SetAngle(AssociatedObject, Angle);
                AdornerAttched.SetAdornerMargin(AssociatedObject, AdornerMargin);
                AdornerAttched.SetAdorner(AssociatedObject, new NotifyAdorner(AssociatedObject));
            }

        }

        public static readonly DependencyProperty AdornerMarginProperty =
            DependencyProperty.Register("AdornerMargin", typeof(Thickness), typeof(AdornderBehavior), new PropertyMetadata(new Thickness(0, -3, 0, 3)));

        /// <summary>
        /// 指示器的外边距
        /// </summary>
        public Thickness AdornerMargin
        {
            get { return (Thickness)GetValue(AdornerMarginProperty); }
            set { SetValue(AdornerMarginProperty, value); }
        }
        public static readonly DependencyProperty FromStaticProperty =
         DependencyProperty.Register("FromStatic", typeof(bool), typeof(AdornderBehavior), new PropertyMetadata(true));

        /// <summary>
        /// 是否使用全局缓存的显示状态
        /// </summary>
        public bool FromStatic
        {
            get { return (bool)GetValue(FromStaticProperty); }
            set { SetValue(FromStaticProperty, value); }
        }


        public static readonly DependencyProperty ShowAdornerProperty =
               DependencyProperty.Register("ShowAdorner", typeof(bool), typeof(AdornderBehavior), new PropertyMetadata(false, (s, e) =>
                {
                    AdornderBehavior BindControl = s as AdornderBehavior;
                    // Before the behavior is attached, AssociatedObject is null and the change is
                    // dropped here; the stored value is picked up later by AssociatedObject_Loaded
                    // only when FromStatic is false.
                    if (BindControl.AssociatedObject == null)
                        return;
                    if (bool.Parse(e.NewValue.ToString()))
                        AdornerAttched.SetIsShowAdorner(BindControl.AssociatedObject, true);
                    else
                        AdornerAttched.SetIsShowAdorner(BindControl.AssociatedObject, false);
                }));

        /// <summary>
        /// 是否显示指示器
        /// </summary>
        public bool ShowAdorner
        {
            get { return (bool)GetValue(ShowAdornerProperty); }
            set { SetValue(ShowAdornerProperty, value); }
        }

        public static readonly DependencyProperty AngleProperty =
        DependencyProperty.Register("Angle", typeof(double), typeof(AdornderBehavior), new PropertyMetadata((double)0, (s, e) =>
        {
            AdornderBehavior BindControl = s as AdornderBehavior;
            if (BindControl.AssociatedObject == null)
                return;
            if (e.NewValue != null)
            {
                // The new angle goes onto the element and also onto the NotifyAdorner's Content,
                // since that content copied the angle once when it was built and would otherwise
                // keep the old value.
                AdornerAttched.SetAngle(BindControl.AssociatedObject, double.Parse(e.NewValue.ToString()));
                if (AdornerAttched.GetAdorner(BindControl.AssociatedObject) != null)
                {
                    if (AdornerAttched.GetAdorner(BindControl.AssociatedObject) is NotifyAdorner)
                        AdornerAttched.SetAngle((AdornerAttched.GetAdorner(BindControl.AssociatedObject) as NotifyAdorner).Content, double.Parse(e.NewValue.ToString()));
                }
            }

        }));

        /// <summary>
        /// 指示器的角度
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }


        /// <summary>
        /// 行为已从其关联对象分离时调用的方法
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();

        }

    }



}

/*
 * These attached properties and helpers bind an Adorner to an element and switch it on and off.
 * SetAdorner and GetAdorner work through the element's AdornerLayer and treat the first adorner on
 * the element as its adorner; when no layer exists yet, SetAdorner does nothing and GetAdorner
 * returns null. IsShowAdorner controls visibility: SetAdorner applies its current value to a newly
 * added adorner, and IsShowChangedCallBack updates the existing one whenever the value changes.
 * AdornerMargin and Angle only store values for the adorner's content to read.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Client.Controls.Attched
{
    /// <summary>
    /// 表示指示器附加属性类。
    /// </summary>
    public class AdornerAttched
    {
        /// <summary>
        /// 指示器的外边距
        /// </summary>
        public static readonly DependencyProperty AdornerMarginProperty =
            DependencyProperty.RegisterAttached("AdornerMargin", typeof(Thickness), typeof(AdornerAttched), new PropertyMetadata(new Thickness(0, -3, 0, 3)));

        /// <summary>
        /// The default is true, so an adorner added to an element that never set this property
        /// starts visible.
        /// </summary>
        public static readonly DependencyProperty IsShowAdornerProperty =
           DependencyProperty.RegisterAttached("IsShowAdorner", typeof(bool), typeof(AdornerAttched), new PropertyMetadata(true, new PropertyChangedCallback(IsShowChangedCallBack)));

        /// <summary>
        /// 给指定依赖对象绑定指定指示器
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <param name="adorner">指示器</param>   
        public static void SetAdorner(DependencyObject obj, Adorner adorner)
        {
            // Objects that are not a Visual are ignored, since only visuals can have an adorner
            // layer.
            if (obj is Visual visual)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(visual);
                if (adornerLayer == null)
                {
                    // Without a layer, meaning the element is not yet inside an AdornerDecorator
                    // such as the one in a Window's template, the adorner is dropped without any
                    // error.
                    return;
                }
                // Visibility is taken from IsShowAdorner at the moment of adding; any later change
                // arrives through IsShowChangedCallBack.
                adorner.Visibility = GetIsShowAdorner(obj) ? Visibility.Visible : Visibility.Collapsed;
                adornerLayer.Add(adorner);
            }
        }

        /// <summary>
        /// 获取依赖对象绑定的指示器
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <returns></returns>
        public static Adorner GetAdorner(DependencyObject obj)
        {
            if (obj is Visual visual)
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(visual);
                if (adornerLayer == null)
                {
                    return null;
                }
                // GetAdorners returns null when the element has no adorners, which is why the
                // result is checked; when there are several, only the first is returned.
                var adorners = adornerLayer.GetAdorners(visual as UIElement);
                if (adorners != null)
                {
                    return adorners.FirstOrDefault();
                }
            }
            return null;
        }


        public static bool GetIsShowAdorner(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsShowAdornerProperty);
        }

        public static void SetIsShowAdorner(DependencyObject obj, bool value)
        {
            obj.SetValue(IsShowAdornerProperty, value);
        }
        public static Thickness GetAdornerMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(AdornerMarginProperty);
        }

        public static void SetAdornerMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(AdornerMarginProperty, value);
        }




        /// <summary>
        /// Runs on every change of IsShowAdorner. If the element has no layer or no adorner yet,
        /// nothing happens here and SetAdorner applies the value when the adorner is added.
        /// </summary>
        private static void IsShowChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                //获取AdornerLayer对象
                var layer = AdornerLayer.GetAdornerLayer(element as Visual);
                if (layer != null)
                {
                    //Adorner对象列表
                    var adorners = layer.GetAdorners(element);
                    //判断该对象是否绑定了Adorner
                    if (adorners != null && adorners.Count() != 0)
                    {
                        //取出第一条Adorner
                        var adorner = adorners.FirstOrDefault();
                        if (adorner == null)
                        {
                            return;
                        }
                        //修改Adorner的显示、隐藏状态
                        adorner.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
            }
        }
        public static double GetAngle(DependencyObject obj)
        {
            return (double)obj.GetValue(AngleProperty);
        }

        public static void SetAngle(DependencyObject obj, double value)
        {
            obj.SetValue(AngleProperty, value);
        }
        /// <summary>
        /// This is plain storage with no change callback, so changing Angle on an element does not
        /// update an adorner's content by itself; AdornderBehavior copies the value to
        /// NotifyAdorner.Content for that.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.RegisterAttached("Angle", typeof(double), typeof(AdornerAttched), new PropertyMetadata((double)0));
    }
}

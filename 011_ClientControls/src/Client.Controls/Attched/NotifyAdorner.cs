/*
 * The adorner draws a content control over the adorned element by hosting a Canvas as its visual
 * child. The constructor builds a Snow control using the element's current width and the element's
 * AdornerAttched margin and angle. ChangeAdorner replaces the visual collection and, by
 * AttchedType, puts a new canvas holding a Snow or Sun control into it. Content exposes the hosted
 * control so callers can update its angle, and ShowAdorner and HideAdorner toggle the canvas
 * rather than the adorner itself.
 */
using Client.Controls.Controls.AdornerControls;
using Client.MapModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Client.Controls.Attched
{
    public class NotifyAdorner : Adorner
    {
        /// <summary>
        /// 控制 Visual 的集合。
        /// </summary>
        private VisualCollection _visuals;

        /// <summary>
        /// 作为可视化内容的Canvas。
        /// </summary>
        private Canvas _canvas;

        /// <summary>
        /// 获取或设置当前适配器的绑定对象。
        /// </summary>
        private UIElement _adornedElement;

        /// <summary>
        /// 使用指定的 UIElement 作为 Adorner 绑定对象的构造函数
        /// </summary>
        /// <param name="adornedElement"></param>
        public NotifyAdorner(UIElement adornedElement) : base(adornedElement)
        {
            _adornedElement = adornedElement;
            _visuals = new VisualCollection(this);
            _canvas = new Canvas();

            // RenderSize is zero until the element has been laid out, so building the adorner
            // earlier gives a zero width, and later resizes are not tracked. Hit testing is off so
            // the overlay does not take mouse input from the element beneath.
            Snow snow = new Snow()
            {
                Width = adornedElement.RenderSize.Width,
                Margin = AdornerAttched.GetAdornerMargin(adornedElement),
                ClipToBounds = false,
                IsHitTestVisible = false
        };
            // The angle is copied once here; after this, changes reach the control only through
            // Content.
            AdornerAttched.SetAngle(snow, AdornerAttched.GetAngle(adornedElement));
            Content = snow;
            _canvas.Children.Add(snow);
            // The canvas is the single visual child that VisualChildrenCount and GetVisualChild
            // report.
            _visuals.Add(_canvas);

            this.Unloaded += NotifyAdorner_Unloaded;
        }

        public void ChangeAdorner(UIElement adornedElement, AttchedType AttchedType)
        {
            _visuals = new VisualCollection(this);
            _visuals.Clear();
            // For Five, sgFire and Fire the new collection stays empty and _canvas keeps its
            // previous value, so nothing is drawn while ShowAdorner and HideAdorner still act on
            // the earlier canvas.
            switch (AttchedType)
            {
                case AttchedType.Snow:
                    _canvas = new Canvas();
                    Snow snow = new Snow()
                    {
                        Width = adornedElement.RenderSize.Width,
                        Margin = AdornerAttched.GetAdornerMargin(adornedElement),
                        ClipToBounds = false,
                        IsHitTestVisible = false
                };
                    AdornerAttched.SetAngle(snow, AdornerAttched.GetAngle(adornedElement));
                    Content = snow;
                    _canvas.Children.Add(snow);
                    _visuals.Add(_canvas);
                    break;
                case AttchedType.Five:
                case AttchedType.sgFire:
                case AttchedType.Fire:
                    break;
                case AttchedType.Sun:
                    // Unlike the Snow canvas, the Sun canvas is aligned to the top right with a
                    // fixed offset, and Sun is not given the element's width.
                    _canvas = new Canvas()
                    {
                        HorizontalAlignment = HorizontalAlignment.Right,
                        VerticalAlignment = VerticalAlignment.Top,
                        Margin = new Thickness(-1 * 10, -5, 10, 5),
                    };
                    Sun sun1 = new Sun()
                    {
                        Margin = AdornerAttched.GetAdornerMargin(adornedElement),
                        ClipToBounds = false,
                        IsHitTestVisible = false
                };
                    AdornerAttched.SetAngle(sun1, AdornerAttched.GetAngle(adornedElement));
                    Content = sun1;
                    _canvas.Children.Add(sun1);
                    _visuals.Add(_canvas);
                    break;
            
            }


        }

        /// <summary>
        /// Set whenever a control is built; AdornderBehavior sets the Angle attached property on it
        /// when the behavior's Angle changes.
        /// </summary>
        public FrameworkElement Content { get; set; }

        private void NotifyAdorner_Unloaded(object sender, RoutedEventArgs e)
        {


        }

        public void ShowAdorner()
        {
            // Only the canvas is toggled. The adorner's own Visibility is driven separately by
            // IsShowAdorner, and the content shows only when both are visible.
            _canvas.Visibility = Visibility.Visible;
        }
        public void HideAdorner()
        {
            _canvas.Visibility = Visibility.Collapsed;
        }

        #region
        protected override int VisualChildrenCount => _visuals.Count;

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The canvas is arranged over the whole adorned area, and its children place
            // themselves by their own margins.
            _canvas.Arrange(new Rect(finalSize));
            return base.ArrangeOverride(finalSize);
        }
        #endregion 
    }
}

/*
 * Moves an attached element, a friend list per its own comments, by shifting a shared
 * TranslateTransform to one of four offsets chosen from where the element sits. When the element
 * loads, the behavior stores a delegate in InvokeAction instead of running it. Each time a caller
 * invokes that delegate, it measures the element's top-left corner relative to Parent, checks it
 * against the work area and assigns BatchLocation. That assignment fires the property callback,
 * which writes the matching X and Y offsets into TranslateTransform. Parent and TranslateTransform
 * must be set before the delegate runs, otherwise it does nothing.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 角度变小则友列表会在视口左侧,那么需要定位到父层区域左上方
    /// </summary>
    public class AdjustBatchListLocationBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Nothing is measured here; the placement delegate is only built on Loaded, and
            // OnDetaching removes this same handler.
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }
        /// <summary>
        /// 好友列表位置
        /// </summary>
        public BatchLocation BatchLocation
        {
            get { return (BatchLocation)GetValue(BatchLocationProperty); }
            set { SetValue(BatchLocationProperty, value); }
        }
        public static readonly DependencyProperty BatchLocationProperty =
            DependencyProperty.Register("BatchLocation", typeof(BatchLocation), typeof(AdjustBatchListLocationBehavior), 
                new PropertyMetadata(BatchLocation.BottomLeft, (s, e) => {
                var behavior = s as AdjustBatchListLocationBehavior;

                // Before the behavior is attached there is no element to move, so a change then is
                // ignored.
                if (behavior == null) { return; }
                if (behavior.AssociatedObject == null) { return; }
                if (e.NewValue == null) { return; }

                var newValue = e.NewValue;

                if (newValue is BatchLocation)
                {
                    var location = (BatchLocation)newValue;

                    // Left placements shift 200 units left and right ones 120 right; bottom
                    // placements shift 120 down and top ones 120 up, so TopRight moves the element
                    // by (120, -120).
                    switch (location)
                    {
                        case BatchLocation.BottomLeft:
                            behavior.TranslateTransform.X = -200;
                            behavior.TranslateTransform.Y = 120;
                            break;
                        case BatchLocation.BottomRight:
                            behavior.TranslateTransform.X = 120;
                            behavior.TranslateTransform.Y = 120;
                            break;
                        case BatchLocation.TopLeft:
                            behavior.TranslateTransform.X = -200;
                            behavior.TranslateTransform.Y = -120;
                            break;
                        case BatchLocation.TopRight:
                            behavior.TranslateTransform.X = 120;
                            behavior.TranslateTransform.Y = -120;
                            break;
                    }
                }
            }));

        public FrameworkElement Parent
        {
            get { return (FrameworkElement)GetValue(ParentProperty); }
            set { SetValue(ParentProperty, value); }
        }
        public static readonly DependencyProperty ParentProperty =
            DependencyProperty.Register("Parent", typeof(FrameworkElement), typeof(AdjustBatchListLocationBehavior), new PropertyMetadata(null));

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // Replaced on every Loaded event; the delegate is only stored here and runs when a
            // caller invokes InvokeAction.
            this.InvokeAction = () =>
            {
                if (this.Parent == null || this.TranslateTransform == null) { return; }

                //获取此元素在碰到区域的转换坐标
                var point = this.AssociatedObject.TranslatePoint(new Point(0, 0), this.Parent);

                // WorkArea is the primary screen's area not covered by the taskbar, in
                // device-independent units, while point is relative to Parent.
                var workAreaHeight = SystemParameters.WorkArea.Height;
                var workAreaWidth = SystemParameters.WorkArea.Width;

                // Example: with point (-10, 700), ActualHeight 200 and a work-area height of 860,
                // the bottom edge at 900 overflows and X is negative, so TopRight is chosen and
                // the element shifts by (120, -120). The combined case must be tested first, since
                // each single check below would also match it.
                if (point.X < 0 && point.Y + this.AssociatedObject.ActualHeight > workAreaHeight)
                {//左边界负数,底部溢出显示区域
                    this.BatchLocation = BatchLocation.TopRight;
                }
                else if (point.Y + this.AssociatedObject.ActualHeight > workAreaHeight)
                {//底部溢出显示区域
                    this.BatchLocation = BatchLocation.TopLeft;
                }
                else if (point.X < 0)
                {//左边界负数
                    this.BatchLocation = BatchLocation.BottomRight;
                }
                else
                {
                    this.BatchLocation = BatchLocation.BottomLeft;
                }
            };
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }
        /// <summary>
        /// 调用本体
        /// </summary>
        public Action InvokeAction { get; set; }

        public TranslateTransform TranslateTransform
        {
            get { return (TranslateTransform)GetValue(TranslateTransformProperty); }
            set { SetValue(TranslateTransformProperty, value); }
        }
        public static readonly DependencyProperty TranslateTransformProperty =
            DependencyProperty.Register("TranslateTransform", typeof(TranslateTransform), typeof(AdjustBatchListLocationBehavior), new PropertyMetadata(null));
    }
}

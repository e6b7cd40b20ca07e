// Stand-in for the Blend SDK's MouseDragElementBehavior (Microsoft.Expression.Interactivity.Layout): drags the element with the left mouse button; X/Y place it in its window.
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Microsoft.Expression.Interactivity.Layout
{
    public class MouseDragElementBehavior : Behavior<FrameworkElement>
    {
        private readonly TranslateTransform translate = new TranslateTransform();
        private Point start;
        private bool dragging;

        public event MouseEventHandler DragBegun;

        public event MouseEventHandler Dragging;

        public event MouseEventHandler DragFinished;

        public double X
        {
            get { return Position().X; }
            set { translate.X += value - Position().X; }
        }

        public double Y
        {
            get { return Position().Y; }
            set { translate.Y += value - Position().Y; }
        }

        private Point Position()
        {
            var root = AssociatedObject == null ? null : Window.GetWindow(AssociatedObject);
            return root == null ? new Point(translate.X, translate.Y) : AssociatedObject.TranslatePoint(new Point(0, 0), root);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // This stub replaces any RenderTransform already set on the element with its own
            // TranslateTransform. The Blend behavior keeps an existing transform and combines its
            // drag offset with it.
            AssociatedObject.RenderTransform = translate;
            AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.MouseMove += OnMouseMove;
            AssociatedObject.MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.MouseMove -= OnMouseMove;
            AssociatedObject.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            base.OnDetaching();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(null);
            start = new Point(position.X - translate.X, position.Y - translate.Y);
            dragging = AssociatedObject.CaptureMouse();
            if (dragging)
            {
                DragBegun?.Invoke(this, e);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                var position = e.GetPosition(null);
                // The element moves with no limits here. The Blend behavior's
                // ConstrainToParentBounds option, which keeps the element inside its parent, has
                // nothing matching it in this stub.
                translate.X = position.X - start.X;
                translate.Y = position.Y - start.Y;
                Dragging?.Invoke(this, e);
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var wasDragging = dragging;
            dragging = false;
            AssociatedObject.ReleaseMouseCapture();
            if (wasDragging)
            {
                DragFinished?.Invoke(this, e);
            }
        }
    }
}

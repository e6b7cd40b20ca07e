// Stand-in for the Blend SDK's MouseDragElementBehavior (Microsoft.Expression.Interactivity.Layout): drags the element with the left mouse button.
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

        protected override void OnAttached()
        {
            base.OnAttached();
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
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                var position = e.GetPosition(null);
                translate.X = position.X - start.X;
                translate.Y = position.Y - start.Y;
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragging = false;
            AssociatedObject.ReleaseMouseCapture();
        }
    }
}

// Stand-in for the Blend SDK's Arc shape (Microsoft.Expression.Shapes): the stroke of an ellipse from StartAngle to EndAngle (degrees, 0 at the top, clockwise).
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Shapes
{
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty EndAngleProperty =
            DependencyProperty.Register("EndAngle", typeof(double), typeof(Arc), new FrameworkPropertyMetadata(90.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        public double EndAngle
        {
            get { return (double)GetValue(EndAngleProperty); }
            set { SetValue(EndAngleProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var inset = StrokeThickness / 2;
                var rx = Math.Max(0, ActualWidth / 2 - inset);
                var ry = Math.Max(0, ActualHeight / 2 - inset);
                var center = new Point(ActualWidth / 2, ActualHeight / 2);
                var sweep = Math.Min(359.99, Math.Abs(EndAngle - StartAngle));
                var from = PointAt(center, rx, ry, Math.Min(StartAngle, EndAngle));
                var to = PointAt(center, rx, ry, Math.Min(StartAngle, EndAngle) + sweep);
                var geometry = new StreamGeometry();
                using (var context = geometry.Open())
                {
                    context.BeginFigure(from, false, false);
                    context.ArcTo(to, new Size(rx, ry), 0, sweep > 180, SweepDirection.Clockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }

        private static Point PointAt(Point center, double rx, double ry, double degrees)
        {
            var radians = degrees * Math.PI / 180;
            return new Point(center.X + rx * Math.Sin(radians), center.Y - ry * Math.Cos(radians));
        }
    }
}

// Stand-in for the Blend SDK's RegularPolygon shape: a polygon (or star, when InnerRadius < 1) stretched to its size.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Expression.Media
{
    public class RegularPolygon : Shape
    {
        public static readonly DependencyProperty PointCountProperty =
            DependencyProperty.Register("PointCount", typeof(double), typeof(RegularPolygon), new FrameworkPropertyMetadata(6.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof(double), typeof(RegularPolygon), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        static RegularPolygon()
        {
            StretchProperty.OverrideMetadata(typeof(RegularPolygon), new FrameworkPropertyMetadata(Stretch.Fill));
        }

        public double PointCount
        {
            get { return (double)GetValue(PointCountProperty); }
            set { SetValue(PointCountProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double)GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                var count = Math.Max(3, (int)Math.Round(PointCount));
                var star = InnerRadius < 1;
                var corners = star ? count * 2 : count;
                var geometry = new StreamGeometry();
                using (var context = geometry.Open())
                {
                    for (var i = 0; i < corners; i++)
                    {
                        var radius = star && i % 2 == 1 ? Math.Max(0, InnerRadius) : 1;
                        var angle = 2 * Math.PI * i / corners - Math.PI / 2;
                        var point = new Point(radius * Math.Cos(angle), radius * Math.Sin(angle));
                        if (i == 0)
                        {
                            context.BeginFigure(point, true, true);
                        }
                        else
                        {
                            context.LineTo(point, true, true);
                        }
                    }
                }
                geometry.Freeze();
                return geometry;
            }
        }
    }
}

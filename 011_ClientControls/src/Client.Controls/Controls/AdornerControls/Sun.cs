/*
 * A grid holding one orange 12-by-12 circle, which the grid centers because the circle has a fixed
 * size.
 */
using System.Windows.Media;
using System.Windows.Shapes;

namespace Client.Controls.Controls.AdornerControls
{
    /// <summary>
    /// 太阳指示器
    /// </summary>
    public class Sun : System.Windows.Controls.Grid
    {
        public Sun()
        {
            Children.Add(new Ellipse { Width = 12, Height = 12, Fill = Brushes.Orange });
        }
    }
}

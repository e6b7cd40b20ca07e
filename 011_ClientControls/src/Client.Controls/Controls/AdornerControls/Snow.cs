/*
 * A white bar 6 pixels high whose corner radius is half its height, giving fully round ends,
 * aligned to the top of its container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Controls.Controls.AdornerControls
{
    /// <summary>
    /// 积雪指示器
    /// </summary>
    public class Snow : Border
    {
        public Snow()
        {
            Height = 6;
            CornerRadius = new CornerRadius(3);
            Background = Brushes.White;
            VerticalAlignment = VerticalAlignment.Top;
        }
    }
}

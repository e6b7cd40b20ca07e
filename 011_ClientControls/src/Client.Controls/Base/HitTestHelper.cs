/*
 * Tells whether the mouse, in the element's own coordinates, lies within its actual size; edges
 * count as inside, so a point at exactly ActualWidth returns true.
 */
using System.Windows;
using System.Windows.Input;

namespace Client.Controls.Base
{
    /// <summary>
    /// 命中测试帮助类
    /// </summary>
    public static class HitTestHelper
    {
        /// <summary>
        /// 鼠标是否在控件范围内
        /// </summary>
        public static bool IsMouseIn(FrameworkElement element)
        {
            var p = Mouse.GetPosition(element);
            return p.X >= 0 && p.Y >= 0 && p.X <= element.ActualWidth && p.Y <= element.ActualHeight;
        }
    }
}

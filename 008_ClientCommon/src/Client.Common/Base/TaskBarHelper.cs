/*
 * Infers the taskbar's edge and size on the primary screen by comparing the full screen bounds
 * with the working area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Client.Common.Base
{
    public enum TaskBarLocation
    {
        Top,
        Bottom,
        Left,
        Right,
        /// <summary>
        /// Up and Down are aliases with the same values as Top and Bottom, so they compare equal.
        /// </summary>
        Up = Top,
        Down = Bottom,
    }

    /// <summary>
    /// 任务栏位置与大小（主屏幕的整屏区域减去工作区）
    /// </summary>
    public class TaskBarHelper
    {
        public static TaskBarLocation GetTaskBarLocation()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            var working = Screen.PrimaryScreen.WorkingArea;
            // Edges are checked in the order Left, Top, Right; a working area equal to the bounds
            // also reports Bottom.
            if (working.Left > bounds.Left)
            {
                return TaskBarLocation.Left;
            }
            if (working.Top > bounds.Top)
            {
                return TaskBarLocation.Top;
            }
            if (working.Right < bounds.Right)
            {
                return TaskBarLocation.Right;
            }
            return TaskBarLocation.Bottom;
        }

        public static Size getCurTaskbarSize()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            var working = Screen.PrimaryScreen.WorkingArea;
            switch (GetTaskBarLocation())
            {
                case TaskBarLocation.Left:
                case TaskBarLocation.Right:
                    // Example: bounds of 1920x1080 with a 60-pixel left taskbar give 60x1080,
                    // while a 40-pixel bottom bar gives 1920x40.
                    return new Size(bounds.Width - working.Width, bounds.Height);
                default:
                    return new Size(bounds.Width, bounds.Height - working.Height);
            }
        }
    }
}

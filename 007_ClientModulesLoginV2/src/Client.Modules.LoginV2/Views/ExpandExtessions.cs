/*
 * Extension-method form of ExpanderEx.ExpandScaleStoryboard that forwards the element and value
 * unchanged and returns its storyboard.
 */
using Client.Controls.Controls;
using System.Windows;
using System.Windows.Media.Animation;

namespace Client.Modules.LoginV2.Views
{
    public static class ExpandExtessions
    {
        /// <summary>
        /// 元素的展开/收起缩放动画（ExpanderEx 的同名动画）
        /// </summary>
        public static Storyboard ExpandScaleStoryboard(this FrameworkElement target, double value)
        {
            return ExpanderEx.ExpandScaleStoryboard(target, value);
        }
    }
}

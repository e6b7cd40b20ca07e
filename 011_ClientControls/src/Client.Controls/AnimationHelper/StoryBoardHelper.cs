using System;
using System.Windows.Media.Animation;

namespace Client.Controls.AnimationHelper
{
    /// <summary>
    /// 故事板帮助类
    /// </summary>
    public static class StoryBoardHelper
    {
        /// <summary>
        /// 开始动画，结束后执行一次指定操作
        /// </summary>
        public static void CompletedAction(Storyboard storyboard, Action action)
        {
            EventHandler completed = null;
            completed = (sender, e) =>
            {
                storyboard.Completed -= completed;
                action?.Invoke();
            };
            storyboard.Completed += completed;
            storyboard.Begin();
        }
    }
}

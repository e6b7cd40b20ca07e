/*
 * Attaches a one-shot action to a storyboard's Completed event and returns the same storyboard for
 * the caller to start.
 */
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
        /// 动画结束后执行一次指定操作，返回该动画（由调用方开始）
        /// </summary>
        public static Storyboard CompletedAction(Storyboard storyboard, Action action)
        {
            EventHandler completed = null;
            completed = (sender, e) =>
            {
                // The handler removes itself before running action, so a restarted storyboard does
                // not run it again.
                storyboard.Completed -= completed;
                action?.Invoke();
            };
            storyboard.Completed += completed;
            return storyboard;
        }
    }
}

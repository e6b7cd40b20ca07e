/*
 * Runs the given action whatever the value is; written as obj?.Action(a), the whole call, and so
 * the action, is skipped when obj is null.
 */
using System;

namespace Client.Common.Extessions
{
    public static class ActionExtessions
    {
        /// <summary>
        /// 对象存在时执行（配合 ?. 使用）
        /// </summary>
        public static void Action<T>(this T value, Action action)
        {
            action();
        }
    }
}

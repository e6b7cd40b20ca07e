/*
 * Adds a Clone extension to List<T> that returns whatever the DeepCopy extension from
 * Client.Common.Base produces for that list.
 */
using Client.Common.Base;
using System.Collections.Generic;

namespace Client.Service
{
    public static class CloneExtessions
    {
        /// <summary>
        /// 复制出一份独立的列表
        /// </summary>
        public static List<T> Clone<T>(this List<T> list)
        {
            return list.DeepCopy();
        }
    }
}

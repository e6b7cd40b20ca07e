/*
 * One page of results together with the total count over all pages.
 */
using System;
using System.Collections.Generic;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 分页结果
    /// </summary>
    [Serializable]
    public class PageResult<T>
    {
        public List<T> Result { get; set; }

        public int TotalCount { get; set; }
    }
}

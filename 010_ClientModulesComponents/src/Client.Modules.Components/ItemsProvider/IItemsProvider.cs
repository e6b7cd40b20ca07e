/*
 * The data source for AsyncVirtualizingCollection: the total item count and any contiguous range
 * of items.
 */
using System.Collections.Generic;

namespace Client.Modules.Components.ItemsProvider
{
    /// <summary>
    /// 分页取数据的来源
    /// </summary>
    public interface IItemsProvider<T>
    {
        int FetchCount();

        IList<T> FetchRange(int startIndex, int count);
    }
}

/*
 * Serves MFModel items from a list copied at construction, so later changes to the source sequence
 * are not seen.
 */
using Client.Service.LocalService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Client.Modules.Components.ItemsProvider
{
    /// <summary>
    /// 历史文件句对的分页来源
    /// </summary>
    public class FileItemsProvider : IItemsProvider<MFModel>
    {
        private readonly List<MFModel> items;

        public FileItemsProvider(IEnumerable<MFModel> items)
        {
            this.items = items.ToList();
        }

        public int FetchCount()
        {
            return items.Count;
        }

        public IList<MFModel> FetchRange(int startIndex, int count)
        {
            if (startIndex >= items.Count)
            {
                return new List<MFModel>();
            }
            // The range is clipped to the end: with 25 items, FetchRange(20, 10) returns items 20
            // to 24; a start at or past the end gives an empty list.
            return items.GetRange(startIndex, Math.Min(count, items.Count - startIndex));
        }
    }
}

/*
 * Bindable paging state: page index, page size, total item count and page count, and a flag for an
 * index change.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 分页信息
    /// </summary>
    public class PageInfoVModel : BindableBase
    {
        private int _Index;
        public int Index { get { return _Index; } set { SetProperty(ref _Index, value); } }

        /// <summary>
        /// Defaults to 10 items per page.
        /// </summary>
        private int _Size = 10;
        public int Size { get { return _Size; } set { SetProperty(ref _Size, value); } }

        private int _TotalCount;
        public int TotalCount { get { return _TotalCount; } set { SetProperty(ref _TotalCount, value); } }

        /// <summary>
        /// Stored, not computed: for 25 items at size 10 nothing here sets 3; the caller does.
        /// </summary>
        private int _TotalPages;
        public int TotalPages { get { return _TotalPages; } set { SetProperty(ref _TotalPages, value); } }

        private bool _IsIndexChanged;
        public bool IsIndexChanged { get { return _IsIndexChanged; } set { SetProperty(ref _IsIndexChanged, value); } }
    }
}

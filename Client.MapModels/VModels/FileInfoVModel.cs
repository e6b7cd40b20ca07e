/*
 * Bindable record of one history file: its ID, name, type, source and target text, item count and
 * tips, join time as text, selection state and export progress. Each setter uses Prism's
 * SetProperty, so bound views update only when a value actually changes.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 历史文件
    /// </summary>
    public class FileInfoVModel : BindableBase
    {
        /// <summary>
        /// ID is unsigned 64-bit, the same type as MemoryInfoVModel.ID.
        /// </summary>
        private ulong _ID;
        public ulong ID { get { return _ID; } set { SetProperty(ref _ID, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _FileType;
        public string FileType { get { return _FileType; } set { SetProperty(ref _FileType, value); } }

        private string _ItemSource;
        public string ItemSource { get { return _ItemSource; } set { SetProperty(ref _ItemSource, value); } }

        private string _ItemTarget;
        public string ItemTarget { get { return _ItemTarget; } set { SetProperty(ref _ItemTarget, value); } }

        private int _ItemCount;
        public int ItemCount { get { return _ItemCount; } set { SetProperty(ref _ItemCount, value); } }

        private string _ItemTips;
        public string ItemTips { get { return _ItemTips; } set { SetProperty(ref _ItemTips, value); } }

        /// <summary>
        /// JoinTime is a preformatted string, so sorting on it compares text, not dates.
        /// </summary>
        private string _JoinTime;
        public string JoinTime { get { return _JoinTime; } set { SetProperty(ref _JoinTime, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }

        private bool _IsSelected;
        public bool IsSelected { get { return _IsSelected; } set { SetProperty(ref _IsSelected, value); } }

        /// <summary>
        /// IsExporting and ExportPercent are independent fields; nothing here keeps them consistent
        /// or limits ExportPercent to a range.
        /// </summary>
        private bool _IsExporting;
        public bool IsExporting { get { return _IsExporting; } set { SetProperty(ref _IsExporting, value); } }

        private double _ExportPercent;
        public double ExportPercent { get { return _ExportPercent; } set { SetProperty(ref _ExportPercent, value); } }
    }
}

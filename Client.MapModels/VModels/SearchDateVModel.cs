/*
 * Bindable date filter option pairing a display name with a MemoryDateType and an optional begin
 * and end time, plus a checked flag.
 */
using Prism.Mvvm;
using System;

namespace Client.MapModels
{
    /// <summary>
    /// 日期筛选项
    /// </summary>
    public class SearchDateVModel : BindableBase
    {
        private string _DisplayName;
        public string DisplayName { get { return _DisplayName; } set { SetProperty(ref _DisplayName, value); } }

        private MemoryDateType _DateType;
        public MemoryDateType DateType { get { return _DateType; } set { SetProperty(ref _DateType, value); } }

        /// <summary>
        /// Both bounds are nullable and unchecked here, so a range with BeginTime after EndTime, or
        /// with only one end set, is accepted as given.
        /// </summary>
        private DateTime? _BeginTime;
        public DateTime? BeginTime { get { return _BeginTime; } set { SetProperty(ref _BeginTime, value); } }

        private DateTime? _EndTime;
        public DateTime? EndTime { get { return _EndTime; } set { SetProperty(ref _EndTime, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }
    }
}

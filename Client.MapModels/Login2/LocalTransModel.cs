/*
 * Bindable record of one local translation entry shown in lists. Each property goes through
 * Prism's SetProperty, which stores the value and raises PropertyChanged only when it differs from
 * the current one, so assigning the same value again causes no UI update. It is declared in the
 * Client.Service.LocalService namespace, not one matching its folder.
 */
using Prism.Mvvm;

namespace Client.Service.LocalService
{
    /// <summary>
    /// 本地翻译记录项（批量列表与本地记录窗口）
    /// </summary>
    public class LocalTransModel : BindableBase
    {
        private long _Index;
        public long Index { get { return _Index; } set { SetProperty(ref _Index, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _Source;
        public string Source { get { return _Source; } set { SetProperty(ref _Source, value); } }

        private string _Target;
        public string Target { get { return _Target; } set { SetProperty(ref _Target, value); } }

        private string _Time;
        public string Time { get { return _Time; } set { SetProperty(ref _Time, value); } }

        private string _Tag;
        public string Tag { get { return _Tag; } set { SetProperty(ref _Tag, value); } }

        private string _EventType;
        public string EventType { get { return _EventType; } set { SetProperty(ref _EventType, value); } }

        /// <summary>
        /// Percent is a double with no range enforced here.
        /// </summary>
        private double _Percent;
        public double Percent { get { return _Percent; } set { SetProperty(ref _Percent, value); } }

        private int _SplitCount;
        public int SplitCount { get { return _SplitCount; } set { SetProperty(ref _SplitCount, value); } }

        /// <summary>
        /// IsChecked notifies like every other property, so a bound checkbox updates when code
        /// changes it.
        /// </summary>
        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }

        /// <summary>
        /// Two separate flags record whether the source and the target exist.
        /// </summary>
        private bool _IsSourceExists;
        public bool IsSourceExists { get { return _IsSourceExists; } set { SetProperty(ref _IsSourceExists, value); } }

        private bool _IsTargetExists;
        public bool IsTargetExists { get { return _IsTargetExists; } set { SetProperty(ref _IsTargetExists, value); } }
    }
}

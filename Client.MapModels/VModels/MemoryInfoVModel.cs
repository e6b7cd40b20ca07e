/*
 * Bindable memory entry with an unsigned 64-bit ID, name, source and target text, item count, tips
 * and checked state, each notifying through Prism's SetProperty.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 记忆库
    /// </summary>
    public class MemoryInfoVModel : BindableBase
    {
        /// <summary>
        /// ExtendMenuInfoVModel.MemoryLists holds collections of these entries.
        /// </summary>
        private ulong _ID;
        public ulong ID { get { return _ID; } set { SetProperty(ref _ID, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _ItemSource;
        public string ItemSource { get { return _ItemSource; } set { SetProperty(ref _ItemSource, value); } }

        private string _ItemTarget;
        public string ItemTarget { get { return _ItemTarget; } set { SetProperty(ref _ItemTarget, value); } }

        /// <summary>
        /// ItemCount is a signed int set by callers; nothing here derives it from a list.
        /// </summary>
        private int _ItemCount;
        public int ItemCount { get { return _ItemCount; } set { SetProperty(ref _ItemCount, value); } }

        private string _ItemTips;
        public string ItemTips { get { return _ItemTips; } set { SetProperty(ref _ItemTips, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }
    }
}

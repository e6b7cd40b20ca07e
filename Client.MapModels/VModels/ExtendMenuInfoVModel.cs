/*
 * Menu item that also carries a bindable list of memory entries, inheriting Items and every other
 * menu property from MenuInfoVModel.
 */
using System.Collections.ObjectModel;

namespace Client.MapModels
{
    /// <summary>
    /// 记忆库菜单项
    /// </summary>
    public class ExtendMenuInfoVModel : MenuInfoVModel
    {
        /// <summary>
        /// Starts null, unlike the inherited Items.
        /// </summary>
        private ObservableCollection<MemoryInfoVModel> _MemoryLists;
        public ObservableCollection<MemoryInfoVModel> MemoryLists { get { return _MemoryLists; } set { SetProperty(ref _MemoryLists, value); } }
    }
}

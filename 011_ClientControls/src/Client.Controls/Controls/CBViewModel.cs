/*
 * Data for a drop-down: the constructor copies the given items into a new ObservableCollection and
 * keeps a type string; a null list throws ArgumentNullException, and later changes to that list
 * are not seen.
 */
using Client.MapModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Client.Controls.Controls
{
    /// <summary>
    /// 下拉框的数据
    /// </summary>
    public class CBViewModel
    {
        public CBViewModel(List<MenuInfoVModel> items, string type)
        {
            Items = new ObservableCollection<MenuInfoVModel>(items);
            Type = type;
        }

        /// <summary>
        /// 下拉项
        /// </summary>
        public ObservableCollection<MenuInfoVModel> Items { get; }

        /// <summary>
        /// 下拉框类型（如 "Menu"）
        /// </summary>
        public string Type { get; }
    }
}

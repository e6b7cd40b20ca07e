/*
 * Bindable node of a menu tree: identity and display fields, checked and top-level state, a
 * command to run, and child nodes in an ObservableCollection so views follow additions and
 * removals. MenuInfoMapper builds these recursively from MenuInfo entities and sets HasChildren
 * from the entity's list.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Client.MapModels
{
    /// <summary>
    /// 菜单项
    /// </summary>
    public class MenuInfoVModel : BindableBase
    {
        private int _ID;
        public int ID { get { return _ID; } set { SetProperty(ref _ID, value); } }

        /// <summary>
        /// Typed object and passed by reference in both directions of the mapper.
        /// </summary>
        private object _Tag;
        public object Tag { get { return _Tag; } set { SetProperty(ref _Tag, value); } }

        private string _Header;
        public string Header { get { return _Header; } set { SetProperty(ref _Header, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _ImgUrl;
        public string ImgUrl { get { return _ImgUrl; } set { SetProperty(ref _ImgUrl, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }

        private bool _IsTop;
        public bool IsTop { get { return _IsTop; } set { SetProperty(ref _IsTop, value); } }

        /// <summary>
        /// A stored value, not computed from Items; adding or removing children later does not
        /// update it.
        /// </summary>
        private bool _HasChildren;
        public bool HasChildren { get { return _HasChildren; } set { SetProperty(ref _HasChildren, value); } }

        /// <summary>
        /// Disabled and IsNotTargetExists are not copied by MenuInfoMapper in either direction.
        /// </summary>
        private bool _Disabled;
        public bool Disabled { get { return _Disabled; } set { SetProperty(ref _Disabled, value); } }

        private bool _IsNotTargetExists;
        public bool IsNotTargetExists { get { return _IsNotTargetExists; } set { SetProperty(ref _IsNotTargetExists, value); } }

        /// <summary>
        /// Starts as an empty collection, so a new node has non-null Items unless a caller assigns
        /// null.
        /// </summary>
        private ObservableCollection<MenuInfoVModel> _Items = new ObservableCollection<MenuInfoVModel>();
        public ObservableCollection<MenuInfoVModel> Items { get { return _Items; } set { SetProperty(ref _Items, value); } }

        private ICommand _ActionCommand;
        public ICommand ActionCommand { get { return _ActionCommand; } set { SetProperty(ref _ActionCommand, value); } }
    }
}

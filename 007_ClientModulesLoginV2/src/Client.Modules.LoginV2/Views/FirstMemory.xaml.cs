/*
 * Code-behind that forwards tree selection changes to the view model.
 */
using Client.Modules.LoginV2.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 首次登录（或新增）时选择领域创建记忆库（FirstMemoryViewModel）
    /// </summary>
    public partial class FirstMemory : UserControl
    {
        public FirstMemory()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The newly selected node goes to SelectedValueChangedCommand through Execute without a
        /// CanExecute check; nothing happens when DataContext is not a FirstMemoryViewModel.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            (DataContext as FirstMemoryViewModel)?.SelectedValueChangedCommand.Execute(e.NewValue);
        }
    }
}

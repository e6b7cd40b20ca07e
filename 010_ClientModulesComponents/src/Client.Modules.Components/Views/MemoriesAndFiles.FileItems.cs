using Client.Common.ViewModel;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 历史文件句对列表：跳转到行、查找下一个、清除查找
    /// </summary>
    public partial class MemoriesAndFiles
    {
        private ListBox fileList;
        /// <summary>
        /// Row index of the last match in MainListsFile. -1 means the next search starts at row 0.
        /// </summary>
        private int findIndex = -1;

        /// <summary>
        /// Loaded can fire more than once. The list reference is refreshed every time, but the
        /// message handlers are registered only on the first call, so each message is handled once.
        /// </summary>
        private void FileList_Loaded(object sender, RoutedEventArgs e)
        {
            bool first = fileList == null;
            fileList = sender as ListBox;
            if (!first)
            {
                return;
            }
            MemoriesAndFilesViewModel vm = fileList.DataContext as MemoriesAndFilesViewModel;
            //跳转到行
            MessageReceiver.MessageReceive(vm, "ToFileLine", (Arg) =>
            {
                // The argument is parsed as a zero-based row index. int.Parse throws on the
                // dispatcher if the value is not an integer.
                string line = Arg.ToString();
                Dispatcher.BeginInvoke(new Action(() => SelectFileLine(int.Parse(line))));
            });
            //查找下一个
            MessageReceiver.MessageReceive(vm, "NextFindVirtual", (Arg) =>
            {
                Dispatcher.BeginInvoke(new Action(() => FindNext(vm)));
            });
            //关闭查找替换
            MessageReceiver.MessageReceive(vm, "ClearReplace", (Arg) =>
            {
                Dispatcher.BeginInvoke(new Action(ClearFind));
            });
            //重新搜索后
            MessageReceiver.MessageReceive(vm, "Clear2Replace", (Arg) =>
            {
                Dispatcher.BeginInvoke(new Action(ClearFind));
            });
        }

        /// <summary>
        /// Case-sensitive ordinal search in Source or Target, starting after the last match. A null
        /// field counts as empty. If no row matches up to the end, nothing is selected on this call
        /// and the next call starts again at row 0.
        /// </summary>
        private void FindNext(MemoriesAndFilesViewModel vm)
        {
            string text = CacheService.Current.FindText;
            if (string.IsNullOrEmpty(text) || vm.MainListsFile == null)
            {
                return;
            }
            for (int i = findIndex + 1; i < vm.MainListsFile.Count; i++)
            {
                if ((vm.MainListsFile[i].Source ?? "").Contains(text) || (vm.MainListsFile[i].Target ?? "").Contains(text))
                {
                    findIndex = i;
                    SelectFileLine(i);
                    return;
                }
            }
            //到末尾后从头再找
            findIndex = -1;
        }

        private void ClearFind()
        {
            findIndex = -1;
            if (fileList != null)
            {
                fileList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rows outside the list are ignored. ScrollToVerticalOffset is given the row index, which
        /// matches the offset only under item-based scrolling.
        /// </summary>
        private void SelectFileLine(int line)
        {
            if (fileList == null || line < 0 || line >= fileList.Items.Count)
            {
                return;
            }
            fileList.SelectedIndex = line;
            FindScrollViewer(fileList)?.ScrollToVerticalOffset(line);
        }

        /// <summary>
        /// Depth-first search for the first ScrollViewer in the visual tree. Returns null when none
        /// exists, for example before the template is applied.
        /// </summary>
        private static ScrollViewer FindScrollViewer(DependencyObject element)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                var viewer = child as ScrollViewer ?? FindScrollViewer(child);
                if (viewer != null)
                {
                    return viewer;
                }
            }
            return null;
        }

        /// <summary>
        /// Order matters: HandleMenuExpand reads IsMenuDetail, IsSplit and the IsExpand flags after
        /// the command has run.
        /// </summary>
        private void MemoryMenu_Click(object sender, RoutedEventArgs e)
        {
            ((sender as FrameworkElement).DataContext as MemoriesAndFilesViewModel).ChangeMemoryMenuCommand.Execute(null);
            HandleMenuExpand();
        }

        private void FileMenu_Click(object sender, RoutedEventArgs e)
        {
            ((sender as FrameworkElement).DataContext as MemoriesAndFilesViewModel).ChangeFileMenuCommand.Execute(null);
            HandleMenuExpand();
        }
    }
}

/*
 * Code-behind of the modal download window: closing asks the user to confirm, and once the window
 * has closed the whole process exits with code -1.
 */
using System;
using System.Windows.Input;
using Update.Entry.Base;

namespace Update.Entry
{
    /// <summary>
    /// DownLoading.xaml 的交互逻辑
    /// </summary>
    public partial class DownLoading 
    {
        public DownLoading()
        {
            InitializeComponent();
            this.Closing += DownLoading_Closing;
            this.Closed += DownLoading_Closed;
            this.Loaded += DownLoading_Loaded;
        }

        private void DownLoading_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Answering No cancels the close; Yes lets it proceed, and DownLoading_Closed then
            // ends the process.
            if(System.Windows.MessageBox.Show(UpdateLanguageManager.Lang.StringLabel_CancelDownload,UpdateLanguageManager.Lang.StringLabel_Tips, System.Windows.MessageBoxButton.YesNo)== System.Windows.MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        private void DownLoading_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        private void DownLoading_Closed(object sender, EventArgs e)
        {
            System.Environment.Exit(-1);
        }

        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void Grid_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// DragMove lets a press on the grid move the window; WPF throws unless the left mouse
        /// button is down.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}

/*
 * Code-behind for the memory details control. It frees the mouse from the calendar after a click.
 * It also makes two text boxes refill themselves from their MFModel each time they become visible,
 * one from Source and one from Target, and then focuses them with the caret at the end.
 */
using Client.Common.Base;
using Client.Service.LocalService;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// MemoryDetails.xaml 的交互逻辑
    /// </summary>
    public partial class MemoryDetails : UserControl
    {
        public MemoryDetails()
        {
            InitializeComponent();
            Loaded += MemoryDetails_Loaded;
        }

         

        private void MemoryDetails_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void calendar1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The calendar keeps the mouse captured after a click; releasing it lets the next
            // click reach other controls at once.
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        private void MSTextBox_Loaded(object sender, RoutedEventArgs e)
        {

            TextBox tb = sender as TextBox;
            tb.IsVisibleChanged += MemoryAndFile_IsVisibleChanged;
            Button btn = tb.Tag as Button;
            // Unsubscribing on Unloaded keeps a reload, which raises Loaded again, from adding a
            // second handler.
            tb.Unloaded += (s, ee) =>
            {
                tb.IsVisibleChanged -= MemoryAndFile_IsVisibleChanged;
            };
        }


        private void MTTextBox_Loaded(object sender, RoutedEventArgs e)
        {

            TextBox tb = sender as TextBox;
            tb.IsVisibleChanged += MemoryAndFile_IsVisibleChanged2;
            Button btn = tb.Tag as Button;
            tb.Unloaded += (s, ee) =>
            {
                tb.IsVisibleChanged -= MemoryAndFile_IsVisibleChanged2;

            };
        }
        private void MemoryAndFile_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boxed bool, so this acts only when the box turns visible and its
            // DataContext is an MFModel.
            if (Boolean.Parse(e.NewValue.ToString()) && (sender as TextBox).DataContext is MFModel)
            {
                // The update is deferred by 0.1 through PrismAsyncHelper instead of running inside
                // the visibility change. The caret goes after the last character, e.g. Source
                // "abc" gives SelectionStart 3.
                PrismAsyncHelper.DelayAction(() =>
                {
                    (sender as TextBox).Text = ((sender as TextBox).DataContext as MFModel).Source;

                    (sender as TextBox).Focus();

                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;

                }, 0.1);
            }
        }
        private void MemoryAndFile_IsVisibleChanged2(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same as the handler above, but the text comes from Target instead of Source.
            if (Boolean.Parse(e.NewValue.ToString()) && (sender as TextBox).DataContext is MFModel)
            {
                PrismAsyncHelper.DelayAction(() =>
                {
                    (sender as TextBox).Text = ((sender as TextBox).DataContext as MFModel).Target;
                    (sender as TextBox).Focus();

                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;

                }, 0.1);
            }
        }

    }
}

/*
 * Shows a scrollable list of LocalTransModel batch items inside a Border and lays out its panels
 * for one of four screen corners chosen through BatchLocation. On load it subscribes through
 * ModelBase to a "ScrollToBatch" message that scrolls the list to a given position, and on unload
 * it calls ModelBase.UnLoadedAction. The layout is applied in two places. The BatchLocation change
 * callback sets panel visibility, alignment, progress bar margin and scroll viewer style.
 * ScrollViewer_Loaded sets the style again once the scroll viewer exists, because the callback
 * skips the style while ScrollViewer is still null. Left corners use ScrollViewerStyle2 and right
 * corners use ScrollViewerStyle.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.LocalService;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.Views
{   
    //页面位置
    public enum BatchLocation 
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
    /// <summary>
    /// 页面位置自定义 用boder是为了主动关闭时平滑的过渡
    /// </summary>
    public partial class BatchListView : Border
    {

        /// <summary>
        /// Holds the message subscription made on load; this same instance is passed to
        /// UnLoadedAction on unload.
        /// </summary>
        private ViewModelBase ModelBase { get; set; } = new ViewModelBase();
        public BatchListView()
        {
            InitializeComponent();
            // In design mode no Loaded or Unloaded handlers are attached, so the designer never
            // subscribes to messages.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                 return;
            }
            Loaded += BatchListView_Loaded;
            Unloaded += BatchListView_Unloaded;
            
        }

        private void BatchListView_Unloaded(object sender, RoutedEventArgs e)
        {
            ModelBase.UnLoadedAction();
        }

        private void BatchListView_Loaded(object sender, RoutedEventArgs e)
        {
            //下载失败 提示定位
            ModelBase.MessageReceive("ScrollToBatch", Arg =>
            {
                // The argument is read as a 1-based position: id 3 skips two items and scrolls the
                // third into view; arguments that are not int are ignored.
                if (Arg is int id)
                {
                    // If ItemsSource is not an ObservableCollection<LocalTransModel>, the message
                    // does nothing.
                    var model = lb.ItemsSource as ObservableCollection<LocalTransModel>;
                    if (model != null)
                    {
                        lb.ScrollIntoView(model.Skip(id - 1).First());
                    }
                }
            });

        }

        //页面位置
        public BatchLocation BatchLocation
        {
            get { return (BatchLocation)GetValue(BatchLocationProperty); }
            set { SetValue(BatchLocationProperty, value); }
        }

        /// <summary>
        /// Defaults to BottomRight, so an instance that never sets the property runs no callback
        /// and gets its layout from the XAML plus ScrollViewer_Loaded.
        /// </summary>
        public static readonly DependencyProperty BatchLocationProperty = DependencyProperty.Register("BatchLocation", typeof(BatchLocation), typeof(BatchListView), new PropertyMetadata(BatchLocation.BottomRight, (s, e) =>
        {
            var uc = s as BatchListView;
            if (uc != null && e.NewValue is BatchLocation id)
            {
                if (e.NewValue != e.OldValue)
                {
                    // Every corner except TopRight shows sptop and hides spbottom; TopRight swaps
                    // them and splits sp1 to the left and sp2 to the right. The pb margin leaves a
                    // 30 gap on the right for BottomLeft, on the left for BottomRight, and none
                    // for TopLeft.
                    switch (id)
                    {
                        case BatchLocation.BottomLeft:
                            uc.sptop.Visibility = Visibility.Visible;
                            uc.spbottom.Visibility = Visibility.Collapsed;
                            uc.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                            uc.sp2.HorizontalAlignment = HorizontalAlignment.Left;
                            uc.pb.Margin = new Thickness(0, 5, 30, 5);
                            // ScrollViewer is null until ScrollViewer_Loaded has run, so a
                            // location set before then gets its style there instead.
                            if (uc.ScrollViewer != null)
                            {
                                uc.ScrollViewer.Style = uc.Resources["ScrollViewerStyle2"] as Style;
                            }

                            break;
                        case BatchLocation.BottomRight:
                            uc.sptop.Visibility = Visibility.Visible;
                            uc.spbottom.Visibility = Visibility.Collapsed;
                            uc.sp1.HorizontalAlignment = HorizontalAlignment.Right;
                            uc.sp2.HorizontalAlignment = HorizontalAlignment.Right;
                            uc.pb.Margin = new Thickness(30, 5, 0, 5);
                            if (uc.ScrollViewer != null)
                            {
                                uc.ScrollViewer.Style = uc.Resources["ScrollViewerStyle"] as Style;
                            }
                            break;
                        case BatchLocation.TopLeft:
                            uc.sptop.Visibility = Visibility.Visible;
                            uc.spbottom.Visibility = Visibility.Collapsed;
                            uc.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                            uc.sp2.HorizontalAlignment = HorizontalAlignment.Left;
                            uc.pb.Margin = new Thickness(0, 5, 0, 5);
                            if (uc.ScrollViewer != null)
                            {
                                uc.ScrollViewer.Style = uc.Resources["ScrollViewerStyle2"] as Style;
                            }
                            break;
                        case BatchLocation.TopRight:
                            uc.sptop.Visibility = Visibility.Collapsed;
                            uc.spbottom.Visibility = Visibility.Visible;
                            uc.sp1.HorizontalAlignment = HorizontalAlignment.Left;
                            uc.sp2.HorizontalAlignment = HorizontalAlignment.Right;
                            if (uc.ScrollViewer != null)
                            {
                                uc.ScrollViewer.Style = uc.Resources["ScrollViewerStyle"] as Style;
                            }
                            break;
                    }
                }
            }
        }));

        //取消
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Cancel and close both send "CancelTranslate"; this one sends an empty string through
            // Notify.
            MessageBase.Notify("CancelTranslate", "");
        }

        //关闭
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Close sends the boolean true through NotifyObject, so it differs from cancel only in
            // payload and call.
            MessageBase.NotifyObject("CancelTranslate", true);
        }

        /// <summary>
        /// Captured when the template's scroll viewer loads; the BatchLocation callback reads it to
        /// restyle on later changes.
        /// </summary>
        private ScrollViewer ScrollViewer { get; set; }

        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e) 
        {
            ScrollViewer = sender as ScrollViewer;
            // Uses the same corner-to-style mapping as the property callback, with any other value
            // falling back to ScrollViewerStyle.
            switch (BatchLocation)
            {
                case BatchLocation.BottomLeft:
                case BatchLocation.TopLeft:
                    ScrollViewer.Style = Resources["ScrollViewerStyle2"] as Style;
                    break;
                case BatchLocation.BottomRight:
                case BatchLocation.TopRight:
                default:
                    ScrollViewer.Style = Resources["ScrollViewerStyle"] as Style;
                    break;
            }
        }

    }
}

/*
 * Sort-direction icon: SortPara true shows the ascending arrow, false shows the descending arrow,
 * and null hides both.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
    /// <summary>
    /// Sort.xaml 的交互逻辑
    /// </summary>
    public partial class Sort :Grid {
        public Sort() {
            InitializeComponent();
        }

        public bool? SortPara {
            get { return (bool?)GetValue(SortParaProperty); }
            set { SetValue(SortParaProperty, value); }
        }

        /// <summary>
        /// The callback parses the string form of the new value, so a boxed true becomes "True" and
        /// then true. It runs only on change, so the default null leaves the arrows as the XAML
        /// declares them.
        /// </summary>
        public static readonly DependencyProperty SortParaProperty =
            DependencyProperty.Register("SortPara", typeof(bool?), typeof(Sort), new PropertyMetadata(null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) => {
                Sort iconcontrol = sender as Sort;
                if (e.NewValue == null) {
                    iconcontrol.SortArrowAsc1.Visibility = Visibility.Collapsed;
                    iconcontrol.SortArrowDes1.Visibility = Visibility.Collapsed;
                }
                else {
                    if (bool.Parse(e.NewValue.ToString())) {
                        iconcontrol.SortArrowAsc1.Visibility = Visibility.Visible;
                        iconcontrol.SortArrowDes1.Visibility = Visibility.Collapsed;
                    }
                    else {
                        iconcontrol.SortArrowAsc1.Visibility = Visibility.Collapsed;
                        iconcontrol.SortArrowDes1.Visibility = Visibility.Visible;
                    }
                }
            }));
    }
}

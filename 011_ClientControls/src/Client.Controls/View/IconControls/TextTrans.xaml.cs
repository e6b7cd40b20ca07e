/*
 * Icon grid whose constructor only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
    /// <summary>
    /// TextTrans.xaml 的交互逻辑
    /// </summary>
    public partial class TextTrans : Grid {
        public TextTrans() {
            InitializeComponent();
        }
    }
}

/*
 * Icon grid whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
    /// <summary>
    /// Sys.xaml 的交互逻辑
    /// </summary>
    public partial class Sys : Grid {
        public Sys() {
            InitializeComponent();
        }
    }
}

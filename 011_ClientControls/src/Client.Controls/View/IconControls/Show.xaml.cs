/*
 * Grid icon with no logic of its own; InitializeComponent builds all of its content from the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// Show.xaml 的交互逻辑
    /// </summary>
    public partial class Show : Grid
    {
        public Show()
        {
            this.InitializeComponent();
        }
    }
}

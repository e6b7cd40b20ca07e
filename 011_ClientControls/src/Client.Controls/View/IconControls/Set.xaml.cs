/*
 * Grid icon with no logic of its own; InitializeComponent builds all of its content from the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// set.xaml 的交互逻辑
    /// </summary>
    public partial class Set :Grid
    {
        public Set()
        {
            this.InitializeComponent();
        }
    }
}

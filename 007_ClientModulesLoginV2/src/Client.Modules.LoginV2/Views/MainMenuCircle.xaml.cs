/*
 * Code-behind for a user control that only loads its XAML-defined content and adds no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// MainMenuCircle.xaml 的交互逻辑
    /// </summary>
    public partial class MainMenuCircle : UserControl
    {
        public MainMenuCircle()
        {
            InitializeComponent();
        }
    }
}

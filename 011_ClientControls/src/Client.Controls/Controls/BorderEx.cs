using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// 菜单边框
    /// </summary>
    public class BorderEx : Border
    {
    }
}

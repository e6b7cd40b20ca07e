using Client.Controls.Base;

namespace Client.Controls.Themes
{
    /// <summary>
    /// 基础设置界面
    /// </summary>
    public class BasicSetUIModel : UIModel
    {
    }

    /// <summary>
    /// 高级设置界面
    /// </summary>
    public class SensiorSetUIModel : UIModel
    {
    }
}

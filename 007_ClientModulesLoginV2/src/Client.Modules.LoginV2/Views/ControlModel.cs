/*
 * Name-only control descriptors; TextBlockModel and ButtonModel add no members, so the runtime
 * type alone tells controls apart.
 */
using Client.Common.ViewModel;

namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// 可创建的界面控件（CreateUIViewModel 的控件列表）
    /// </summary>
    public class ControlModel : ViewModelBase
    {
        public string Name { get; set; }
    }

    public class TextBlockModel : ControlModel
    {
    }

    public class ButtonModel : ControlModel
    {
    }
}

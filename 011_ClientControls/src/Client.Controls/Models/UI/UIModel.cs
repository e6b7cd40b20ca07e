/*
 * A common base for the UI models that adds nothing to ViewModelBase.
 */
using Client.Common.ViewModel;

namespace Client.Controls.Base
{
    public class UIModel : ViewModelBase
    {

    }


}

/*
 * Turns a notify message argument into the Login view model's NotifyModel.
 */
using Client.Common.Prism;
using Client.Controls.Base;

namespace Client.Modules.LoginV2.Views
{
    public partial class Login
    {
        /// <summary>
        /// 右下角通知：NotifyData 显示或隐藏，其他参数（false）隐藏
        /// </summary>
        private void ShowOrHideSmallNotify(object Arg)
        {
            var data = Arg as NotifyData;
            // Any argument except a shown NotifyData, such as false, yields UINoneModel; the cast
            // gives the conditional a common type.
            ViewModel.NotifyModel = data != null && data.IsShow ? new SmallNotifyUIModel { Message = data.Message } : (UIModel)new UINoneModel();
        }
    }
}

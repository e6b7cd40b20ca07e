using Client.Common.Prism;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Prism.Interactivity.InteractionRequest;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel
    {
        private string _TranslatePercent;

        /// <summary>
        /// 当前翻译进度（边角菜单与翻译圈显示）
        /// </summary>
        public string TranslatePercent { get { return _TranslatePercent; } set { _TranslatePercent = value; RaisePropertyChanged("TranslatePercent"); } }

        /// <summary>
        /// 提示窗请求（EnsureView）
        /// </summary>
        public InteractionRequest<EnsureNotification> EnsureNotification { get; set; } = new InteractionRequest<EnsureNotification>();

        /// <summary>
        /// 确认窗请求（MessageView）
        /// </summary>
        public InteractionRequest<MessageNotification> ConfirmRequest { get; set; } = new InteractionRequest<MessageNotification>();

        /// <summary>
        /// 保存收到的用户配置（实体、视图模型，或带回调的 MessageActionData）
        /// </summary>
        private void UpdateUserCfg(object Arg)
        {
            var data = Arg as MessageActionData;
            var info = data != null ? data.Info : Arg;
            // Arg is either a MessageActionData carrying the config in Info plus an optional
            // callback, or the config itself as an entity or view model. Any other type makes the
            // cast throw.
            var config = info as UserConfiguration ?? UserConfigurationMapper.MapVmodelToEntity((UserConfigurationVModel)info);
            // Configs are stored under the lowercased user name, so lookups elsewhere compare
            // lowercased names.
            LocalClientService.SetUserConfiguration(config.UserName.ToLower(), config);
            data?.Action?.Invoke();
        }

        /// <summary>
        /// 与服务器断开：右键菜单与托盘菜单换成断线时的菜单
        /// </summary>
        private async void ChangeDisConnected(object Arg)
        {
            IsClientConnecting = false;
            // Passing true builds the disconnected variants of both the context menu and the tray
            // menu.
            await InitContextMenu(true);
            SetNotifyMenus(true);
        }
    }
}

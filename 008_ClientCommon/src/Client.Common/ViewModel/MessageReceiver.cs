using Client.Common.Prism;
using System;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// 按消息名接收 MessageEvent，订阅记在视图模型上，卸载时一并取消
    /// </summary>
    public class MessageReceiver
    {
        public static void MessageReceive(ViewModelBase viewModel, string messageName, Action<dynamic> action)
        {
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>()
                .Subscribe(messageName, arg => action(arg.MessageData), true)
                .Register(ref viewModel.SubscriptionTokens);
        }
    }
}

/*
 * Subscribes a view model to a named MessageEvent and records the token in its SubscriptionTokens,
 * which UnLoadedAction disposes. When the data is a MessageActionData, the receiver gets its Info
 * and its Action runs after the receiver returns; otherwise the receiver gets the raw MessageData.
 */
using Client.Common.Prism;
using System;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// 按消息名接收 MessageEvent，订阅记在视图模型上，卸载时一并取消；带回调的消息（NotifyCallBack）把 Info 交给接收者，处理后执行回调
    /// </summary>
    public class MessageReceiver
    {
        public static void MessageReceive(ViewModelBase viewModel, string messageName, Action<dynamic> action)
        {
            // keepSubscriberReferenceAlive is true so this lambda stays alive until the token is
            // disposed in UnLoadedAction.
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>()
                .Subscribe(messageName, arg =>
                {
                    var data = arg.MessageData as MessageActionData;
                    action(data != null ? data.Info : arg.MessageData);
                    data?.Action?.Invoke();
                }, true)
                .Register(ref viewModel.SubscriptionTokens);
        }
    }
}

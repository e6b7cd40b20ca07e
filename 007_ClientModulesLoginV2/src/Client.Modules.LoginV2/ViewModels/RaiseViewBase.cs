/*
 * Requests a popup by publishing, through the event aggregator, a MessageEvent named messageName
 * whose data carries the title, an optional parameter and the callback; Show is ShowWithPara with
 * a null parameter.
 */
using Client.Common.Prism;
using Client.Common.ViewModel;
using System;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// 以消息请求弹出窗口：消息内容带标题、参数和回调（Title、Para、Action）
    /// </summary>
    public static class RaiseViewBase
    {
        public static void Show(string messageName, string title, Action<ICallBackNotification> callBack)
        {
            ShowWithPara(messageName, title, null, callBack);
        }

        public static void ShowWithPara(string messageName, string title, object para, Action<ICallBackNotification> callBack)
        {
            // Without an aggregator the request is dropped silently and the callback never runs.
            if (EventAggregatorHelper.EventAggregator == null)
            {
                return;
            }
            var arg = new MessageEventArg(messageName);
            arg.MessageData.Title = title;
            arg.MessageData.Para = para;
            arg.MessageData.Action = callBack;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(arg);
        }
    }
}

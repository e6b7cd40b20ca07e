/*
 * Prism interaction-request notifications passed from view models to dialogs. All build on
 * IConfirmation, so a dialog can set Confirmed. CallBackNotification also carries a tag, a
 * parameter, an action and items returned by the dialog. EnsureNotification and
 * MessageNotification add no members; only their types tell them apart.
 */
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;

namespace Client.Common.ViewModel
{
    /// <summary>
    /// 弹窗回传结果的通知
    /// </summary>
    public interface ICallBackNotification : IConfirmation
    {
        string MessageTag { get; set; }

        object Para { get; set; }

        Action Action { get; set; }

        IEnumerable<object> CallBackItems { get; set; }
    }

    public interface ICallBackNotification<T> : IConfirmation
    {
        IEnumerable<T> CallBackItems { get; set; }
    }

    public class CallBackNotification : Confirmation, ICallBackNotification
    {
        public string MessageTag { get; set; }

        public object Para { get; set; }

        public Action Action { get; set; }

        public IEnumerable<object> CallBackItems { get; set; }
    }

    /// <summary>
    /// 提示窗的通知
    /// </summary>
    public class EnsureNotification : Confirmation
    {
    }

    public interface IMessageNotification : IConfirmation
    {
    }

    /// <summary>
    /// 确认窗的通知
    /// </summary>
    public class MessageNotification : Confirmation, IMessageNotification
    {
    }
}

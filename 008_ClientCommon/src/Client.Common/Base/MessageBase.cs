/*
 * Turns calls from anywhere in the client into MessageEvent publications on the shared event
 * aggregator, each tagged with a message name that the subscriber matches on. Info, Tips and the
 * Notify family do nothing while EventAggregatorHelper.EventAggregator is null, but the three
 * Confirm methods publish without that check. The static IsCustom, CustomName and CustomNameShort
 * properties are shared state read at publish time. When IsCustom is true, Info and the Confirm
 * methods swap the first two ReplaceStrs tokens of the current language for those names. Every
 * confirm dialog uses the name ConfirmMessageInfo and differs only in the flags and actions it
 * sets.
 */
using Client.Common.Prism;
using System;
using System.Linq;

namespace Client.Common.Base
{
    public class MessageBase
    {
        public const string HandleRepeatAni = "HandleRepeatAni";

        #region 信息提示

        /// <summary>
        /// Global switch for name substitution, unrelated to the per-message MessageData.IsCustom
        /// that ConfirmCustom sets for custom button texts.
        /// </summary>
        public static bool IsCustom { get; set; }

        /// <summary>
        /// Replaces the second ReplaceStrs entry; left null or empty, that token stays in the text.
        /// </summary>
        public static string CustomName { get; set; }

        /// <summary>
        /// Replaces the first ReplaceStrs entry, and is applied before CustomName.
        /// </summary>
        public static string CustomNameShort { get; set; }

        /// <summary>
        /// 普通提示
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="ensureAction"></param>
        public static void Info(string msg, Action ensureAction = null, MessageType MessageType = MessageType.Normal,
            Action<bool> checkedAction = null, bool checkedValue = false)
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                // A confirm action selects the ensure dialog with a structured payload. Without
                // one, only the plain string is published under ShowMessageInfo, and
                // checkedAction, MessageType and checkedValue are dropped.
                if (ensureAction != null)
                {
                    MessageEventArg info = new MessageEventArg("ShowEnsureMessageInfo");
                    // Set before substitution so the raw text is published when IsCustom is false
                    // or both names are empty.
                    info.MessageData.Message = msg;
                    if (IsCustom)
                    {
                        if (!string.IsNullOrEmpty(CustomNameShort))
                        {
                            // ReplaceStrs.First() throws on an empty list, so the language must
                            // define at least one token when a short name is set. Reassigning msg
                            // lets the long-name step work on the already substituted text: with
                            // tokens T1 and T2, "T1 / T2" ends as "CustomNameShort / CustomName".
                            msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.First(), CustomNameShort);
                            info.MessageData.Message = msg;
                        }
                        if (!string.IsNullOrEmpty(CustomName))
                        {
                            // Skip(1).First() needs a second entry and throws otherwise. The
                            // result goes only into the payload, while msg keeps just the
                            // short-name change.
                            info.MessageData.Message = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CustomName);
                        }
                    }
                    info.MessageData.Action = ensureAction;
                    info.MessageData.CheckedAction = checkedAction;
                    info.MessageData.MessageType = MessageType;
                    info.MessageData.IsChecked = checkedValue;
                    EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(info);
                }
                else
                {
                    // Same two-step substitution, applied to msg itself because the string is the
                    // whole payload here.
                    if (IsCustom)
                    {
                        if (!string.IsNullOrEmpty(CustomNameShort))
                        {
                            msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.First(), CustomNameShort);
                        }
                        if (!string.IsNullOrEmpty(CustomName))
                        {
                            msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CustomName);
                        }
                    }
                    EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg("ShowMessageInfo") { MessageData = msg });
                }
            }
        }

        /// <summary>
        /// 提示讯息
        /// </summary>
        /// <param name="msg"></param>
        public static void Tips(string msg)
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                // Tips text is published as given, with no custom-name substitution.
                EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg("ShowTipsInfo") { MessageData = msg });
            }
        }

        /// <summary>
        /// 消息通知
        /// </summary>
        /// <param name="msgName"></param>
        public static void Notify(string msgName, string info = "")
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                // msgName is the event name the subscriber matches; info defaults to an empty
                // string, not null.
                EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg(msgName) { MessageData = info });
            }
        }
        /// <summary>
        /// Same as Notify but carries any object, and info defaults to null.
        /// </summary>
        public static void NotifyObject(string msgName, object info = null)
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg(msgName) { MessageData = info });
            }
        }
        /// <summary>
        /// Always uses the fixed name ShowOrHideSmallNotify; whether the corner notice shows or
        /// hides is carried inside NotifyData.
        /// </summary>
        public static void NotifyCorner(NotifyData NotifyData)
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg("ShowOrHideSmallNotify") { MessageData = NotifyData });
            }
        }
        /// <summary>
        /// Bundles info and callBack into one MessageActionData so the subscriber of msgName
        /// receives both; running callBack is left to that subscriber.
        /// </summary>
        public static void NotifyCallBack(string msgName, Action callBack, object info = null)
        {
            if (EventAggregatorHelper.EventAggregator != null)
            {
                EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(new MessageEventArg(msgName) { MessageData = new MessageActionData() { Info = info, Action = callBack } });
            }
        }
        /// <summary>
        /// 确认窗口
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="trueAction">确认操作</param>
        /// <param name="FlaseAction">取消操作</param>
        public static void Confirm(string msg, Action trueAction, Action FlaseAction = null, bool FalseActionWhenClose = true)
        {
            // Publishes through EventAggregator with no null check, so the aggregator must be set
            // before any Confirm variant is called.
            MessageEventArg info = new MessageEventArg("ConfirmMessageInfo");
            info.MessageData.Message = msg;
            if (IsCustom)
            {
                if (!string.IsNullOrEmpty(CustomNameShort))
                {
                    msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.First(), CustomNameShort);
                    info.MessageData.Message = msg;
                }
                if (!string.IsNullOrEmpty(CustomName))
                {
                    info.MessageData.Message = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CustomName);
                }
            }
            info.MessageData.Action = trueAction;
            info.MessageData.FalseAction = FlaseAction;
            // Every field is assigned explicitly, so the payload carries plain defaults: no close
            // action, no special mode, no custom button texts.
            info.MessageData.CloseAction = null;
            info.MessageData.IsSepical = false;
            info.MessageData.IsCustom = false;
            info.MessageData.OkContent = null;
            info.MessageData.CancelContent = null;
            // Forwarded unchanged; what it does when the dialog closes is decided by the
            // subscriber.
            info.MessageData.FalseActionWhenClose = FalseActionWhenClose;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(info);
        }

        /// <summary>
        /// 特殊确认窗
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="trueAction">确认操作</param>
        public static void ConfirmSepical(string msg, Action trueAction)
        {
            MessageEventArg info = new MessageEventArg("ConfirmMessageInfo");
            info.MessageData.Message = msg;
            if (IsCustom)
            {
                if (!string.IsNullOrEmpty(CustomNameShort))
                {
                    msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.First(), CustomNameShort);
                    info.MessageData.Message = msg;
                }
                if (!string.IsNullOrEmpty(CustomName))
                {
                    info.MessageData.Message = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CustomName);
                }
            }
            info.MessageData.Action = trueAction;
            // Special mode carries only a confirm action: no cancel or close action, default
            // button texts, and FalseActionWhenClose fixed to true.
            info.MessageData.FalseAction = null;
            info.MessageData.CloseAction = null;
            info.MessageData.IsSepical = true;//特殊确认
            info.MessageData.IsCustom = false;
            info.MessageData.OkContent = null;
            info.MessageData.CancelContent = null;
            info.MessageData.FalseActionWhenClose = true;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(info);
        }

        /// <summary>
        /// 自定义确认窗口
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="trueAction"></param>
        /// <param name="condition">(自定义的字符,取消操作,确认按钮,取消按钮)</param>
        /// <param name="FalseActionWhenClose"></param>
        /// <param name="CloseAction"></param>
        public static void ConfirmCustom(string msg, Action trueAction, (bool IsCustom, Action FalseAction, string OkContent, string CancelContent) condition, bool FalseActionWhenClose = true, Action CloseAction = null)
        {
            // Same event name as Confirm, so the subscriber tells the variants apart only by
            // IsSepical, IsCustom and the button contents.
            MessageEventArg info = new MessageEventArg("ConfirmMessageInfo");
            info.MessageData.Message = msg;
            if (IsCustom)
            {
                if (!string.IsNullOrEmpty(CustomNameShort))
                {
                    msg = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.First(), CustomNameShort);
                    info.MessageData.Message = msg;
                }
                if (!string.IsNullOrEmpty(CustomName))
                {
                    info.MessageData.Message = msg.Replace(Basic.LanguageManager.Lang.ReplaceStrs.Skip(1).First(), CustomName);
                }
            }
            info.MessageData.Action = trueAction;
            info.MessageData.FalseAction = condition.FalseAction;
            info.MessageData.CloseAction = CloseAction;
            info.MessageData.IsSepical = false;
            // condition.IsCustom marks custom button texts for this dialog and has no effect on
            // the static IsCustom that drove the substitution above.
            info.MessageData.IsCustom = condition.IsCustom;
            info.MessageData.OkContent = condition.OkContent;
            info.MessageData.CancelContent = condition.CancelContent;
            info.MessageData.FalseActionWhenClose = FalseActionWhenClose;
            EventAggregatorHelper.EventAggregator.GetEvent<MessageEvent>().Publish(info);
        }
        #endregion
    }
}

/*
 * An in-process message bus on Prism's event aggregator, reached through the static
 * EventAggregatorHelper.EventAggregator, which must be assigned before any GetEvent call. A single
 * MessageEvent type carries every message. Each MessageEventArg names its message and holds its
 * data in an ExpandoObject by default. Subscribers filter on that name. MessageActionData, an info
 * object plus an action, can be sent as the data. Tokens returned by Subscribe are collected with
 * Register so they can be disposed later.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Client.Common.Prism
{
    public class EventAggregatorHelper
    {
        public static IEventAggregator EventAggregator { get; set; }
    }

    /// <summary>
    /// 程序内的消息事件，按消息名分发
    /// </summary>
    public class MessageEvent : PubSubEvent<MessageEventArg>
    {
    }

    public class MessageEventArg
    {
        public MessageEventArg(string messageName)
        {
            MessageName = messageName;
        }

        public string MessageName { get; set; }

        /// <summary>
        /// 消息内容，默认为可随意添加成员的对象
        /// </summary>
        public dynamic MessageData { get; set; } = new ExpandoObject();
    }

    public class MessageActionData
    {
        public object Info { get; set; }

        public Action Action { get; set; }
    }

    /// <summary>
    /// 右下角通知
    /// </summary>
    public class NotifyData
    {
        public bool IsShow { get; set; }

        public string Message { get; set; }
    }

    public static class MessageEventExtessions
    {
        /// <summary>
        /// The filter runs on the publisher thread, so only handlers whose name matches exactly are
        /// called, and they run synchronously on that thread. With keepSubscriberReferenceAlive
        /// false, Prism holds the handler weakly, so a lambda kept by nothing else can be
        /// collected.
        /// </summary>
        public static SubscriptionToken Subscribe(this MessageEvent messageEvent, string messageName, Action<MessageEventArg> action, bool keepSubscriberReferenceAlive = false)
        {
            return messageEvent.Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, arg => arg.MessageName == messageName);
        }

        /// <summary>
        /// The list is taken by ref so a null list can be replaced with a new one that the caller's
        /// field then holds; this is also why ViewModelBase.SubscriptionTokens is a field and not a
        /// property.
        /// </summary>
        public static void Register(this SubscriptionToken token, ref List<SubscriptionToken> tokens)
        {
            if (tokens == null)
            {
                tokens = new List<SubscriptionToken>();
            }
            tokens.Add(token);
        }
    }
}

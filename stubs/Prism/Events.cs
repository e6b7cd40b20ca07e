// Stand-in for Prism 6's event aggregator (Prism.Events): EventAggregator, PubSubEvent<T>, SubscriptionToken, ThreadOption.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid token = Guid.NewGuid();
        private Action<SubscriptionToken> unsubscribeAction;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction)
        {
            this.unsubscribeAction = unsubscribeAction;
        }

        public bool Equals(SubscriptionToken other)
        {
            return other != null && token == other.token;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return token.GetHashCode();
        }

        public void Dispose()
        {
            unsubscribeAction?.Invoke(this);
            unsubscribeAction = null;
        }
    }

    public abstract class EventBase
    {
        public SynchronizationContext SynchronizationContext { get; set; }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var subscription = new Subscription(action, threadOption, keepSubscriberReferenceAlive, filter, new SubscriptionToken(Unsubscribe));
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        public virtual void Publish(TPayload payload)
        {
            List<Subscription> current;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.GetAction() == null);
                current = subscriptions.ToList();
            }
            foreach (var subscription in current)
            {
                var action = subscription.GetAction();
                if (action == null || (subscription.Filter != null && !subscription.Filter(payload)))
                {
                    continue;
                }
                switch (subscription.ThreadOption)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => action(payload));
                        break;
                    // With no SynchronizationContext, a UIThread subscriber runs on the
                    // publisher's thread in this stub. Prism instead throws on Subscribe when the
                    // aggregator was not built on the UI thread.
                    case ThreadOption.UIThread when SynchronizationContext != null:
                        SynchronizationContext.Post(_ => action(payload), null);
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
            {
                // This stub removes every subscription whose action equals the subscriber. Prism's
                // Unsubscribe(Action) removes only the first match.
                subscriptions.RemoveAll(s => Equals(s.GetAction(), subscriber));
            }
        }

        private class Subscription
        {
            private readonly Action<TPayload> strongAction;
            private readonly WeakReference weakTarget;
            private readonly MethodInfo method;

            public Subscription(Action<TPayload> action, ThreadOption threadOption, bool keepAlive, Predicate<TPayload> filter, SubscriptionToken token)
            {
                if (keepAlive || action.Target == null)
                {
                    strongAction = action;
                }
                else
                {
                    weakTarget = new WeakReference(action.Target);
                    method = action.Method;
                }
                ThreadOption = threadOption;
                Filter = filter;
                Token = token;
            }

            public ThreadOption ThreadOption { get; }

            public Predicate<TPayload> Filter { get; }

            public SubscriptionToken Token { get; }

            public Action<TPayload> GetAction()
            {
                if (strongAction != null)
                {
                    return strongAction;
                }
                var target = weakTarget.Target;
                return target == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, method);
            }
        }
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType { SynchronizationContext = synchronizationContext };
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}

// Stand-in for the Blend SDK's triggers and actions (System.Windows.Interactivity): TriggerBase, EventTriggerBase, EventTrigger, TriggerAction, TriggerAction<T>.
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(TriggerAction), new PropertyMetadata(true));

        private DependencyObject associatedObject;

        internal TriggerAction(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected Type AssociatedType { get; }

        protected DependencyObject AssociatedObject => associatedObject;

        DependencyObject IAttachedObject.AssociatedObject => associatedObject;

        /// <summary>
        /// A second Attach to another object replaces the host here, unlike the Blend SDK, which
        /// throws InvalidOperationException for an action already attached elsewhere.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject != null && !AssociatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException($"{GetType().Name} can only be attached to {AssociatedType.Name}.");
            }
            associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        internal void CallInvoke(object parameter)
        {
            if (IsEnabled)
            {
                Invoke(parameter);
            }
        }

        protected abstract void Invoke(object parameter);

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        private DependencyObject associatedObject;

        internal TriggerBase()
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        protected DependencyObject AssociatedObject => associatedObject;

        DependencyObject IAttachedObject.AssociatedObject => associatedObject;

        /// <summary>
        /// Any host is accepted, and a second Attach replaces the first here, unlike the Blend SDK,
        /// which checks the host type and throws InvalidOperationException for a trigger already
        /// attached elsewhere.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            associatedObject = dependencyObject;
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            Actions.Detach();
            associatedObject = null;
        }

        /// <summary>
        /// Actions run without raising a PreviewInvoke event first, so nothing can cancel them
        /// here, unlike the Blend SDK.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class EventTriggerBase : TriggerBase
    {
        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register("SourceObject", typeof(object), typeof(EventTriggerBase), new PropertyMetadata(null, (d, e) => ((EventTriggerBase)d).Rehook()));

        private object hookedSource;
        private EventInfo hookedEvent;
        private Delegate handler;

        public object SourceObject
        {
            get { return GetValue(SourceObjectProperty); }
            set { SetValue(SourceObjectProperty, value); }
        }

        protected abstract string GetEventName();

        protected virtual void OnEvent(EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            Rehook();
        }

        protected override void OnDetaching()
        {
            Unhook();
            base.OnDetaching();
        }

        internal void Rehook()
        {
            Unhook();
            // The source is SourceObject when set locally and the host otherwise, and this stub
            // has no SourceName lookup as the Blend SDK does.
            var source = ReadLocalValue(SourceObjectProperty) == DependencyProperty.UnsetValue ? AssociatedObject : SourceObject;
            if (AssociatedObject == null || source == null)
            {
                return;
            }
            var eventInfo = source.GetType().GetEvent(GetEventName());
            if (eventInfo == null)
            {
                // A missing event throws here even when the host itself is the source, unlike the
                // Blend SDK, which throws only when SourceObject is set.
                throw new ArgumentException($"{source.GetType().Name} has no event {GetEventName()}.");
            }
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(EventTriggerBase).GetMethod(nameof(OnSourceEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(source, handler);
            hookedSource = source;
            hookedEvent = eventInfo;
        }

        private void Unhook()
        {
            if (hookedSource != null)
            {
                hookedEvent.RemoveEventHandler(hookedSource, handler);
                hookedSource = null;
            }
        }

        private void OnSourceEvent(object sender, EventArgs eventArgs)
        {
            OnEvent(eventArgs);
        }
    }

    public class EventTrigger : EventTriggerBase
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded", (d, e) => ((EventTrigger)d).Rehook()));

        public EventTrigger()
        {
        }

        public EventTrigger(string eventName)
        {
            EventName = eventName;
        }

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        protected override string GetEventName()
        {
            return EventName;
        }
    }
}

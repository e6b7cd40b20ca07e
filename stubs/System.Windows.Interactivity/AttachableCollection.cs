// Stand-in for the Blend SDK's attachable collections (System.Windows.Interactivity): BehaviorCollection, TriggerCollection, TriggerActionCollection.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Interactivity
{
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject associatedObject;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        protected DependencyObject AssociatedObject => associatedObject;

        DependencyObject IAttachedObject.AssociatedObject => associatedObject;

        /// <summary>
        /// Attaching to a second object while already attached just switches here, unlike the Blend
        /// SDK, which throws InvalidOperationException.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }
            associatedObject = dependencyObject;
            foreach (var item in this)
            {
                AttachItem(item);
            }
        }

        public void Detach()
        {
            foreach (var item in attached.ToList())
            {
                DetachItem(item);
            }
            associatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in attached.Where(i => !Contains(i)).ToList())
            {
                DetachItem(item);
            }
            if (associatedObject != null)
            {
                foreach (var item in this)
                {
                    AttachItem(item);
                }
            }
        }

        private void AttachItem(T item)
        {
            if (!attached.Contains(item))
            {
                attached.Add(item);
                item.Attach(associatedObject);
            }
        }

        private void DetachItem(T item)
        {
            attached.Remove(item);
            item.Detach();
        }
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection();
        }
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new TriggerActionCollection();
        }
    }
}

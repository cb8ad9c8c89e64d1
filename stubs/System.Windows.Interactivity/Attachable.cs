// Stand-in for the Blend SDK's System.Windows.Interactivity: the attach/detach contract and the
// collections that attach their items to the element that owns them.
using System;
using System.Collections.Generic;
using System.Windows;

namespace System.Windows.Interactivity
{
    /// <summary>An object that can be attached to one DependencyObject at a time.</summary>
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>
    /// A collection whose items are attached to the collection's owner: items added after the owner
    /// is set are attached at once, items removed are detached.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject associatedObject;

        internal AttachableCollection()
        {
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        protected DependencyObject AssociatedObject
        {
            get { return associatedObject; }
        }

        DependencyObject IAttachedObject.AssociatedObject
        {
            get { return associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }
            if (associatedObject != null)
            {
                throw new InvalidOperationException("The collection is already attached to another object.");
            }
            // This stub takes the owner even inside a designer, unlike the Blend SDK, which leaves
            // the collection unattached in design mode unless design-mode running is switched on.
            associatedObject = dependencyObject;
            foreach (T item in this)
            {
                AttachItem(item);
            }
        }

        public void Detach()
        {
            foreach (T item in attached.ToArray())
            {
                item.Detach();
            }
            attached.Clear();
            associatedObject = null;
        }

        private void AttachItem(T item)
        {
            // Only an owned item not yet attached gets attached, so adding the same item twice
            // attaches it once and passes silently in this stub, unlike the Blend SDK collection,
            // which throws InvalidOperationException for a duplicate item.
            if (associatedObject != null && !attached.Contains(item))
            {
                item.Attach(associatedObject);
                attached.Add(item);
            }
        }

        private void DetachItem(T item)
        {
            if (attached.Remove(item))
            {
                item.Detach();
            }
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    foreach (T item in attached.ToArray())
                    {
                        if (!Contains(item))
                        {
                            DetachItem(item);
                        }
                    }
                    foreach (T item in this)
                    {
                        AttachItem(item);
                    }
                    break;
                default:
                    if (e.OldItems != null)
                    {
                        foreach (T item in e.OldItems)
                        {
                            DetachItem(item);
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (T item in e.NewItems)
                        {
                            AttachItem(item);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>The behaviours attached to one element.</summary>
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        internal BehaviorCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection();
        }
    }

    /// <summary>The triggers attached to one element.</summary>
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection();
        }
    }

    /// <summary>The actions of one trigger; they are attached to the trigger's element.</summary>
    public class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        internal TriggerActionCollection()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerActionCollection();
        }
    }

    /// <summary>Attached properties Interaction.Behaviors and Interaction.Triggers.</summary>
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null, OnCollectionChanged));

        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(null, OnCollectionChanged));

        /// <summary>Gets (creating on first use) the behaviours attached to obj.</summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }

        /// <summary>Gets (creating on first use) the triggers attached to obj.</summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            TriggerCollection triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }

        private static void OnCollectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            IAttachedObject oldValue = e.OldValue as IAttachedObject;
            IAttachedObject newValue = e.NewValue as IAttachedObject;
            if (oldValue != null)
            {
                oldValue.Detach();
            }
            if (newValue != null && obj != null)
            {
                newValue.Attach(obj);
            }
        }
    }
}

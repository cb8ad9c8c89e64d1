// Stand-in for Prism 4's Microsoft.Practices.Prism.Events: the event aggregator, CompositePresentationEvent<T>
// with thread options, weak or strong subscriber references and filters, and subscription tokens.
namespace Microsoft.Practices.Prism.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;

    /// <summary>Thread on which a subscriber is called.</summary>
    public enum ThreadOption
    {
        /// <summary>The thread that publishes the event.</summary>
        PublisherThread,

        /// <summary>The UI thread (through the captured synchronization context or the application's dispatcher).</summary>
        UIThread,

        /// <summary>A thread-pool thread.</summary>
        BackgroundThread
    }

    /// <summary>Identifies one subscription so that it can be removed later.</summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other)
        {
            return other != null && this.token == other.token;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return this.token.GetHashCode();
        }
    }

    /// <summary>Hands out one shared instance of each event type.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Keeps one instance per event type. The synchronization context of the thread that creates the
    /// aggregator is given to every event for UIThread subscribers.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext syncContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (this.events)
            {
                EventBase existing;
                if (!this.events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    existing.SynchronizationContext = this.syncContext;
                    this.events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    /// <summary>Holds a delegate either strongly or through a weak reference to its target.</summary>
    internal sealed class DelegateReference
    {
        private readonly Delegate strongDelegate;
        private readonly WeakReference weakTarget;
        private readonly MethodInfo method;
        private readonly Type delegateType;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (keepReferenceAlive || @delegate.Target == null)
            {
                this.strongDelegate = @delegate;
            }
            else
            {
                this.weakTarget = new WeakReference(@delegate.Target);
                this.method = @delegate.Method;
                this.delegateType = @delegate.GetType();
            }
        }

        /// <summary>The delegate, or null once its target has been collected.</summary>
        public Delegate Target
        {
            get
            {
                if (this.strongDelegate != null)
                {
                    return this.strongDelegate;
                }
                var target = this.weakTarget.Target;
                return target == null ? null : Delegate.CreateDelegate(this.delegateType, target, this.method);
            }
        }
    }

    /// <summary>One subscriber of an event: its action, filter, thread option and token.</summary>
    internal sealed class EventSubscription<TPayload>
    {
        private readonly DelegateReference action;
        private readonly DelegateReference filter;
        private readonly ThreadOption threadOption;

        public EventSubscription(Action<TPayload> action, Predicate<TPayload> filter, ThreadOption threadOption, bool keepReferenceAlive)
        {
            this.action = new DelegateReference(action, keepReferenceAlive);
            this.filter = filter == null ? null : new DelegateReference(filter, keepReferenceAlive);
            this.threadOption = threadOption;
            this.Token = new SubscriptionToken();
        }

        public SubscriptionToken Token { get; private set; }

        /// <summary>The subscriber's action as given, or null once it has been collected.</summary>
        public Action<TPayload> Action
        {
            get { return (Action<TPayload>)this.action.Target; }
        }

        /// <summary>
        /// The work to do for one publication, or null when the subscriber (or its filter) is no longer
        /// alive. The filter runs on the publisher's thread, the action on the subscription's thread.
        /// </summary>
        public Action<TPayload, SynchronizationContext> GetExecutionStrategy()
        {
            var liveAction = this.Action;
            if (liveAction == null)
            {
                return null;
            }
            Predicate<TPayload> liveFilter = null;
            if (this.filter != null)
            {
                liveFilter = (Predicate<TPayload>)this.filter.Target;
                if (liveFilter == null)
                {
                    return null;
                }
            }
            var option = this.threadOption;
            return (payload, context) =>
            {
                if (liveFilter != null && !liveFilter(payload))
                {
                    return;
                }
                Invoke(option, liveAction, payload, context);
            };
        }

        private static void Invoke(ThreadOption option, Action<TPayload> liveAction, TPayload payload, SynchronizationContext context)
        {
            switch (option)
            {
                case ThreadOption.BackgroundThread:
                    ThreadPool.QueueUserWorkItem(state => liveAction(payload));
                    break;
                case ThreadOption.UIThread:
                    if (context != null)
                    {
                        context.Post(state => liveAction(payload), null);
                    }
                    else if (!UiDispatcher.TryBeginInvoke(liveAction, payload))
                    {
                        liveAction(payload);
                    }
                    break;
                default:
                    liveAction(payload);
                    break;
            }
        }
    }

    /// <summary>
    /// Reaches the WPF application's dispatcher when no synchronization context was captured. WPF types are
    /// touched only when PresentationFramework is already loaded, so the aggregator also runs without WPF.
    /// </summary>
    internal static class UiDispatcher
    {
        public static bool TryBeginInvoke<TPayload>(Action<TPayload> action, TPayload payload)
        {
            if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework"))
            {
                return false;
            }
            return BeginInvokeOnApplication(action, payload);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool BeginInvokeOnApplication<TPayload>(Action<TPayload> action, TPayload payload)
        {
            var application = Application.Current;
            if (application == null)
            {
                return false;
            }
            application.Dispatcher.BeginInvoke(action, payload);
            return true;
        }
    }

    /// <summary>Base of every aggregated event.</summary>
    public abstract class EventBase
    {
        /// <summary>Context used to reach the UI thread; set by the aggregator that creates the event.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        /// <summary>Removes the subscription with the given token, if it is still there.</summary>
        public abstract void Unsubscribe(SubscriptionToken token);
    }

    /// <summary>An event with a payload of type TPayload that subscribers receive when it is published.</summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<EventSubscription<TPayload>> subscriptions = new List<EventSubscription<TPayload>>();

        /// <summary>Subscribes on the publisher's thread, holding the subscriber weakly.</summary>
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return this.Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        /// <summary>Subscribes on the publisher's thread.</summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return this.Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        /// <summary>
        /// Subscribes <paramref name="action"/> on the given thread. Without keepSubscriberReferenceAlive the
        /// action's target is held weakly and the subscription ends when it is collected. A filter, when given,
        /// decides for each payload whether the action is called.
        /// </summary>
        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            var subscription = new EventSubscription<TPayload>(action, filter, threadOption, keepSubscriberReferenceAlive);
            lock (this.subscriptions)
            {
                this.subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        /// <summary>Delivers the payload to every live subscriber whose filter accepts it.</summary>
        public virtual void Publish(TPayload payload)
        {
            var strategies = new List<Action<TPayload, SynchronizationContext>>();
            lock (this.subscriptions)
            {
                for (int i = this.subscriptions.Count - 1; i >= 0; i--)
                {
                    var strategy = this.subscriptions[i].GetExecutionStrategy();
                    if (strategy == null)
                    {
                        this.subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        strategies.Insert(0, strategy);
                    }
                }
            }
            var context = this.SynchronizationContext;
            foreach (var strategy in strategies)
            {
                strategy(payload, context);
            }
        }

        /// <summary>Removes the first subscription made with this action.</summary>
        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (this.subscriptions)
            {
                var index = this.subscriptions.FindIndex(s => s.Action == subscriber);
                if (index >= 0)
                {
                    this.subscriptions.RemoveAt(index);
                }
            }
        }

        public override void Unsubscribe(SubscriptionToken token)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(s => s.Token.Equals(token));
            }
        }
    }
}

// Stand-in for the Blend SDK's System.Windows.Interactivity: triggers and the actions they invoke.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    /// <summary>A trigger attached to one element; InvokeActions runs each of its actions.</summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : Animatable, IAttachedObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        private readonly Type associatedType;
        private DependencyObject associatedObject;

        internal TriggerBase(Type associatedType)
        {
            this.associatedType = associatedType;
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)GetValue(ActionsProperty); }
        }

        protected DependencyObject AssociatedObject
        {
            get { return associatedObject; }
        }

        protected virtual Type AssociatedObjectTypeConstraint
        {
            get { return associatedType; }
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
                throw new InvalidOperationException("The trigger is already attached to another object.");
            }
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            WritePreamble();
            associatedObject = null;
            WritePostscript();
            Actions.Detach();
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        /// <summary>Invokes every enabled action with the given parameter.</summary>
        protected void InvokeActions(object parameter)
        {
            // Unlike the Blend SDK, whose InvokeActions first raises a PreviewInvoke event and
            // returns without running any action when a handler cancels it, this stub has no such
            // event and hands the parameter to every action in Actions right away, so only each
            // action's own IsEnabled check in CallInvoke can skip it.
            foreach (TriggerAction action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>A trigger for elements of type T.</summary>
    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected TriggerBase()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>
    /// Invokes its actions when the named event (routed or CLR) of the source object is raised; the
    /// source is SourceObject, else the element named SourceName, else the associated object.
    /// </summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnSourceChanged));

        public static readonly DependencyProperty SourceObjectProperty =
            DependencyProperty.Register("SourceObject", typeof(object), typeof(EventTrigger), new FrameworkPropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty SourceNameProperty =
            DependencyProperty.Register("SourceName", typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata(null, OnSourceChanged));

        private object hookedSource;
        private string hookedEvent;
        private Delegate handler;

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

        public object SourceObject
        {
            get { return GetValue(SourceObjectProperty); }
            set { SetValue(SourceObjectProperty, value); }
        }

        public string SourceName
        {
            get { return (string)GetValue(SourceNameProperty); }
            set { SetValue(SourceNameProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            FrameworkElement element = AssociatedObject as FrameworkElement;
            if (element != null && !string.IsNullOrEmpty(SourceName) && SourceObject == null && !element.IsLoaded)
            {
                // A named source can only be found once the element's name scope is built.
                element.Loaded += OnAssociatedLoaded;
            }
            Hook();
        }

        protected override void OnDetaching()
        {
            FrameworkElement element = AssociatedObject as FrameworkElement;
            if (element != null)
            {
                element.Loaded -= OnAssociatedLoaded;
            }
            Unhook();
            base.OnDetaching();
        }

        /// <summary>Called when the event is raised; invokes the actions with the event's argument.</summary>
        protected virtual void OnEvent(EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }

        private void OnAssociatedLoaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Loaded -= OnAssociatedLoaded;
            Unhook();
            Hook();
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EventTrigger trigger = (EventTrigger)d;
            if (trigger.AssociatedObject != null)
            {
                trigger.Unhook();
                trigger.Hook();
            }
        }

        private object ResolveSource()
        {
            if (SourceObject != null)
            {
                return SourceObject;
            }
            if (!string.IsNullOrEmpty(SourceName))
            {
                FrameworkElement element = AssociatedObject as FrameworkElement;
                return element == null ? null : element.FindName(SourceName);
            }
            return AssociatedObject;
        }

        private void Hook()
        {
            object source = ResolveSource();
            string eventName = EventName;
            if (source == null || string.IsNullOrEmpty(eventName))
            {
                return;
            }
            EventInfo eventInfo = source.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException("Event \"" + eventName + "\" not found on " + source.GetType().Name + ".");
            }
            MethodInfo invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            ParameterInfo[] parameters = invoke.GetParameters();
            if (parameters.Length != 2 || !typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType))
            {
                throw new ArgumentException("Event \"" + eventName + "\" does not have the (sender, EventArgs) form.");
            }
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(EventTrigger).GetMethod("OnEventImpl", BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(source, handler);
            hookedSource = source;
            hookedEvent = eventName;
        }

        private void Unhook()
        {
            if (hookedSource != null && handler != null)
            {
                hookedSource.GetType().GetEvent(hookedEvent).RemoveEventHandler(hookedSource, handler);
            }
            hookedSource = null;
            hookedEvent = null;
            handler = null;
        }

        private void OnEventImpl(object sender, EventArgs eventArgs)
        {
            OnEvent(eventArgs);
        }
    }

    /// <summary>An action run by a trigger; Invoke does the work.</summary>
    public abstract class TriggerAction : Animatable, IAttachedObject
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(TriggerAction), new FrameworkPropertyMetadata(true));

        private readonly Type associatedType;
        private DependencyObject associatedObject;

        internal TriggerAction(Type associatedType)
        {
            this.associatedType = associatedType;
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected DependencyObject AssociatedObject
        {
            get { return associatedObject; }
        }

        protected virtual Type AssociatedObjectTypeConstraint
        {
            get { return associatedType; }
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
                throw new InvalidOperationException("The action is already attached to another object.");
            }
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }
            WritePreamble();
            associatedObject = dependencyObject;
            WritePostscript();
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            WritePreamble();
            associatedObject = null;
            WritePostscript();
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

    /// <summary>An action for elements of type T.</summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }

        protected sealed override Type AssociatedObjectTypeConstraint
        {
            get { return base.AssociatedObjectTypeConstraint; }
        }
    }

    /// <summary>
    /// An action that works on a target: TargetObject if set, else the element named TargetName,
    /// else the associated object.
    /// </summary>
    public abstract class TargetedTriggerAction : TriggerAction
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(TargetedTriggerAction), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(TargetedTriggerAction), new FrameworkPropertyMetadata(null));

        private readonly Type targetType;

        internal TargetedTriggerAction(Type targetType)
            : base(typeof(DependencyObject))
        {
            this.targetType = targetType;
        }

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        public string TargetName
        {
            get { return (string)GetValue(TargetNameProperty); }
            set { SetValue(TargetNameProperty, value); }
        }

        protected object Target
        {
            get
            {
                object target = TargetObject;
                if (target == null && !string.IsNullOrEmpty(TargetName))
                {
                    FrameworkElement element = AssociatedObject as FrameworkElement;
                    target = element == null ? null : element.FindName(TargetName);
                }
                if (target == null && string.IsNullOrEmpty(TargetName))
                {
                    target = AssociatedObject;
                }
                if (target != null && !targetType.IsInstanceOfType(target))
                {
                    throw new InvalidOperationException(GetType().Name + " cannot target " + target.GetType().Name + ".");
                }
                return target;
            }
        }
    }

    /// <summary>A targeted action whose target is of type T.</summary>
    public abstract class TargetedTriggerAction<T> : TargetedTriggerAction where T : class
    {
        protected TargetedTriggerAction()
            : base(typeof(T))
        {
        }

        protected new T Target
        {
            get { return (T)base.Target; }
        }
    }

    /// <summary>Executes Command with CommandParameter (not the trigger's argument) when it can execute.</summary>
    public sealed class InvokeCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction), null);

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction), null);

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            ICommand command = Command;
            object argument = CommandParameter;
            if (AssociatedObject != null && command != null && command.CanExecute(argument))
            {
                command.Execute(argument);
            }
        }
    }
}

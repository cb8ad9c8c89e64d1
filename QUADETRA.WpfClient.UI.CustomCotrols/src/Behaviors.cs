/*
 * Supplies two attached properties that let a style or setter add Interactivity behaviours and
 * triggers to an element, which the stock Interaction attached collections cannot take directly. A
 * list assigned to InteractionSetter.Behaviors or InteractionSetter.Triggers is read in the change
 * callback, and its items are appended to the element's own Interaction collections. The callbacks
 * only add: a null or non-list value adds nothing and leaves items added earlier in place.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interactivity;

namespace LorveZo.WpfClient.UI.CustomCotrols
{
   /// <summary>
   /// Concrete list type for the Behaviors attached property; it only holds the behaviours that
   /// OnBehaviorsChanged copies from.
   /// </summary>
   public class Behaviors : List<Behavior>   {    }

    /// <summary>
    /// Concrete list type for the Triggers attached property, read by OnTriggersChanged.
    /// </summary>
    public class Triggers : List<System.Windows.Interactivity.TriggerBase>  {    }

    /// <summary>
    ///  行为额外实现的一个属性集合的类
    /// </summary>
    public static class InteractionSetter
    {
        /// <summary>
        /// Default is null, so the callback runs only when a list is actually assigned.
        /// </summary>
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("Behaviors", typeof(Behaviors), typeof(InteractionSetter), new UIPropertyMetadata(null, OnBehaviorsChanged));
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached("Triggers", typeof(Triggers), typeof(InteractionSetter), new UIPropertyMetadata(null, OnTriggersChanged));

        public static Behaviors GetBehaviors(DependencyObject obj)
        {
            return (Behaviors)obj.GetValue(BehaviorsProperty);
        }
        public static void SetBehaviors(DependencyObject obj, Behaviors value)
        {
            obj.SetValue(BehaviorsProperty, value);
        }

        public static Triggers GetTriggers(DependencyObject obj)
        {
            return (Triggers)obj.GetValue(TriggersProperty);
        }
        public static void SetTriggers(DependencyObject obj, Triggers value)
        {
            obj.SetValue(TriggersProperty, value);
        }

        private static void OnBehaviorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Behaviors newValue = e.NewValue as Behaviors;
            if (newValue != null)
            {
                // Interaction.GetBehaviors returns the element's own behaviour collection, so the
                // added items attach to d.
                BehaviorCollection behaviorCollection = Interaction.GetBehaviors(d);
                // A copy of each item is added to each target, so a list shared by a style
                // gives every element its own behaviour objects.
                foreach (var item in newValue)
                {
                    behaviorCollection.Add((Behavior)item.Clone());
                }
            }
        }
        private static void OnTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Triggers newValue = e.NewValue as Triggers;
            if (newValue != null)
            {
                // Triggers are appended to the element's collection in list order, as the same
                // instances held by the list.
                System.Windows.Interactivity.TriggerCollection triggerCollection = Interaction.GetTriggers(d);
                foreach (var item in newValue)
                {
                    triggerCollection.Add(item);
                }
            }
        }
    }
}

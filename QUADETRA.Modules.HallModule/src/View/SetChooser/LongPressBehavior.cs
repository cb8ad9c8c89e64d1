/*
 * Turns a left-button press held longer than Duration into a command call. The preview down event
 * stamps the time, and the preview up event compares the elapsed time with Duration. Handlers are
 * added and removed with the behavior's lifetime, and the single timestamp field is shared between
 * the two handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace WpfClient.Modules.HallModule.View.SetChooser
{
    public class LongPressBehavior : Behavior<Control>
    {
        public  ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(LongPressBehavior));

        /// <summary>
        /// 定义一个可写的CLR属性{CommandParameter}
        /// </summary>
        public  object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(LongPressBehavior));

        /// <summary>
        /// 定义一个可写的CLR属性{Duration}
        /// </summary>
        public  TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }
        /// <summary>
        /// Defaults to one second when nothing is set or bound.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(LongPressBehavior), new PropertyMetadata(TimeSpan.FromSeconds(1)));


        /// <summary>
        /// Overwritten on every press, and read by the release handler, so only the most recent
        /// press counts.
        /// </summary>
        private DateTime lastMouseDownTime;

        protected override void OnAttached()
        {
            Control control = AssociatedObject;
            if (control != null)
            {
                // Tunnelling preview events reach the behavior before the control's own bubbling
                // handlers can mark the press handled.
                control.PreviewMouseLeftButtonDown += control_PreviewMouseDown;
                control.PreviewMouseLeftButtonUp += control_PreviewMouseUp;
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            Control control = AssociatedObject;
            if (control != null)
            {
                // Unsubscribing here keeps the control from holding handlers of a detached
                // behavior.
                control.PreviewMouseLeftButtonDown -= control_PreviewMouseDown;
                control.PreviewMouseLeftButtonUp -= control_PreviewMouseUp;
            }

            base.OnDetaching();
        }

        /// <summary>
        /// 按下时，记录下按下的时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void control_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            lastMouseDownTime = DateTime.Now;
        }

        /// <summary>
        /// 松开时，判断和按下时的间隔，大于设定的值后，则导致触发Command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private  void control_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The comparison is strictly greater. With the default one second, a 1200 ms hold
            // fires and exactly 1000 ms does not, and shorter releases pass through untouched.
            if ((DateTime.Now - lastMouseDownTime).TotalMilliseconds > this.Duration.TotalMilliseconds)
            {
                if (this.Command!=null && this.Command.CanExecute(this.CommandParameter))
                {
                    this.Command.Execute(this.CommandParameter);
                }
                // The event is marked handled whenever the hold was long enough, even if no
                // command ran. This keeps the bubbling MouseLeftButtonUp from reaching ordinary
                // handlers, so a normal click is not raised as well.
                e.Handled = true;
            }
        }
    }
}

/*
 * Lets an interactivity trigger run an ICommand: when the trigger fires, the bound Command is
 * executed with the bound CommandParameter.
 */
using Microsoft.Expression.Interactivity.Core;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;


namespace Kitchen.Win.Command
{
    /// <summary>
    /// 将EB的Action抽象为command
    /// </summary>
    public class ExecuteCommandAction : TargetedTriggerAction<UIElement>
    {
        /// <summary>
        /// 命令参数
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ExecuteCommandAction),
                                                                                                                  new FrameworkPropertyMetadata(null));
        /// <summary>
        /// EB 的行为都抽象为 ICommand命令集
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ExecuteCommandAction),
                                                                                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// ICommand类型输出值
        /// </summary>
        public ICommand Command
        {
            // Both property wrappers read and write the attached dependency properties registered
            // above, which lets XAML bind Command and CommandParameter.
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        /// <summary>
        /// 绑定对象
        /// </summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
        /// <summary>
        /// [重写]作用对象
        /// </summary>
        /// <param name="parameter">参数</param>
        protected override void Invoke(object parameter)
        {
            // The trigger's own parameter is ignored, and CommandParameter goes to both CanExecute
            // and Execute. Nothing runs when Command is unset or CanExecute returns false.
            if (this.Command != null)
            {
                if (this.Command.CanExecute(CommandParameter))
                {
                    this.Command.Execute(CommandParameter);
                }
            }
        }
    }
}

/*
 * Turns an object initializer such as new T { A = x.A + 1, B = 5 } into comma-separated Name=value
 * text plus an argument list. Build walks each member binding with the visitor overrides, which
 * pass results through a queue: each visited piece pushes one entry, which is a column name, a {n}
 * placeholder into the argument list, or a composed string, and whoever called Visit pops it.
 * Parts not tied to the lambda parameter are evaluated while building.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace LorveZo.Service.Core
{
    /// <summary>
    /// Updates builder
    /// </summary>
    public class UpdateBuilder : ExpressionVisitor
    {
        /// <summary>
        /// This is the caller's list itself, not a copy, so Build appends to it. Placeholder
        /// numbers start at its existing count and keep rising across repeated Build calls.
        /// </summary>
        private List<object> m_arguments;

        private Queue<object> m_conditionParts;

        /// <summary>
        /// content
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// arguments
        /// </summary>
        public object[] Arguments { get; private set; }

        /// <summary>
        /// UpdateBuilder
        /// </summary>
        public UpdateBuilder(List<object> arguments)
        {
            m_arguments = arguments;
            if (m_arguments == null)
                m_arguments = new List<object>();
        }

        /// <summary>
        /// Build
        /// </summary>
        /// <param name="expression"></param>
        public void Build(Expression expression)
        {
            // The expression must be a MemberInitExpression whose bindings are all
            // MemberAssignment; any other node makes the as-cast null or the loop cast fail. The
            // queue is fresh per call, but the argument list is not reset.
            this.m_conditionParts = new Queue<object>();
            List<string> bindingStrings = new List<string>();

            //增加支持更新代码
            foreach (MemberAssignment ma in (expression as MemberInitExpression).Bindings)
            {
                // Visiting a binding's value leaves one queue entry, which becomes its right side.
                // For example, A = x.A + 1 on an empty list gives A=(A + {0}) with argument 1, and
                // B = 5 then gives B={1} with argument 5.
                Visit(ma.Expression);
                bindingStrings.Add(String.Format("{0}={1}", ma.Member.Name, m_conditionParts.Dequeue()));
            }
          
            this.Arguments = m_arguments.ToArray();
            this.Content = String.Join(",", bindingStrings);
        }

        /// <summary>
        /// 处理成员
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override Expression VisitMember(MemberExpression m)
        {
            // A member read from the lambda parameter becomes its bare name, so x.A yields A.
            // Visiting the parameter node itself adds nothing to the queue.
            if (m.Expression != null && m.Expression.NodeType == ExpressionType.Parameter)
            {
                Visit(m.Expression);
                m_conditionParts.Enqueue(m.Member.Name);
            }
            else
            {
                // Anything else, such as a captured local or a static member, is compiled and run
                // now, and its current value becomes an argument.
                object value = Expression.Lambda(m).Compile().DynamicInvoke();
                this.m_arguments.Add(value);
                m_conditionParts.Enqueue(string.Format("{{{0}}}", this.m_arguments.Count - 1));
            }
            return m;
        }

        /// <summary>
        /// 处理常数
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override Expression VisitConstant(ConstantExpression node)
        {
            if (node == null)
                return node;
            this.m_arguments.Add(node.Value);
            this.m_conditionParts.Enqueue(string.Format("{{{0}}}", this.m_arguments.Count - 1));
            return node;
        }

        /// <summary>
        /// 处理条件
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        protected override Expression VisitConditional(ConditionalExpression c)
        {
            // The test is evaluated once at build time and only the chosen branch is visited, so
            // the condition never reaches Content. A test that reads the lambda parameter cannot
            // be compiled on its own and throws.
            if ((bool)Expression.Lambda(c.Test).Compile().DynamicInvoke())
                Visit(c.IfTrue);
            else
                Visit(c.IfFalse);
            return c;
        }

        /// <summary>
        /// 处理二元操作
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        protected override Expression VisitBinary(BinaryExpression b)
        {
            if (b == null)
                return b;

            string operand;
            switch (b.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.Equal:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.NotEqual:
                case ExpressionType.OrElse:
                    // The result value is queued rather than a placeholder, so it reaches Content
                    // through its ToString text.
                    this.m_conditionParts.Enqueue(Expression.Lambda(b).Compile().DynamicInvoke());
                    return b;
                case ExpressionType.Add:
                    operand = "+";
                    break;
                case ExpressionType.Subtract:
                    operand = "-";
                    break;
                case ExpressionType.Multiply:
                    operand = "*";
                    break;
                case ExpressionType.Divide:
                    operand = "/";
                    break;           
                default:
                    throw new NotSupportedException(b.NodeType + "is not supported.");
            }
            // The left side is visited and popped before the right, and parentheses keep grouping,
            // e.g. (A + {0}).
            Visit(b.Left);
            object left = this.m_conditionParts.Dequeue();
            Visit(b.Right);
            object right = this.m_conditionParts.Dequeue();
            m_conditionParts.Enqueue(String.Format("({0} {1} {2})", left, operand, right));

            return b;
        }
    }
}

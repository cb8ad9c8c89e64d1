/*
 * Turns a predicate body into a parameterised SQL condition by walking it as an ExpressionVisitor.
 * Each handled node pushes one text fragment onto m_conditionParts. Members read off the lambda
 * parameter become bare column names; other values are evaluated on the spot, stored in
 * m_arguments and written as {n}. Binary and NOT nodes pop their operands' fragments and push one
 * parenthesised fragment. A complete walk therefore leaves one fragment, which Build takes as
 * Condition.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace LorveZo.Service.Core
{
    /// <summary>
    /// 将条件表达式转换为SQL的WHERE部分：实体属性成为列名，其余的值成为 {n} 参数，
    /// 与 Database.ExecuteSqlCommand(sql, parameters) 的参数序号一一对应
    /// </summary>
    public class ConditionBuilder : ExpressionVisitor
    {
        private List<object> m_arguments;

        private Stack<string> m_conditionParts;

        /// <summary>
        /// 条件（不含WHERE）
        /// </summary>
        public string Condition { get; private set; }

        /// <summary>
        /// 参数值，下标即 Condition 中的 {n}
        /// </summary>
        public object[] Arguments { get; private set; }

        /// <summary>
        /// Build
        /// </summary>
        /// <param name="expression">条件表达式的Body</param>
        public void Build(Expression expression)
        {
            // Each call creates fresh collections, so a second Build replaces, rather than
            // extends, the previous Condition and Arguments.
            m_arguments = new List<object>();
            m_conditionParts = new Stack<string>();
            Visit(expression);
            Arguments = m_arguments.ToArray();
            Condition = m_conditionParts.Count > 0 ? m_conditionParts.Pop() : null;
        }

        /// <summary>
        /// 处理二元操作
        /// </summary>
        protected override Expression VisitBinary(BinaryExpression b)
        {
            string operand;
            switch (b.NodeType)
            {
                case ExpressionType.AndAlso:
                    operand = "AND";
                    break;
                case ExpressionType.OrElse:
                    operand = "OR";
                    break;
                case ExpressionType.Equal:
                    // Only a literal null on the right switches to IS or IS NOT, so x.Name == null
                    // gives (Name IS NULL).
                    operand = IsNull(b.Right) ? "IS" : "=";
                    break;
                case ExpressionType.NotEqual:
                    operand = IsNull(b.Right) ? "IS NOT" : "<>";
                    break;
                case ExpressionType.GreaterThan:
                    operand = ">";
                    break;
                case ExpressionType.GreaterThanOrEqual:
                    operand = ">=";
                    break;
                case ExpressionType.LessThan:
                    operand = "<";
                    break;
                case ExpressionType.LessThanOrEqual:
                    operand = "<=";
                    break;
                default:
                    throw new NotSupportedException(b.NodeType + " is not supported.");
            }
            // Example: x => x.Age > 18 && x.Name == name gives ((Age > {0}) AND (Name = {1})) with
            // Arguments [18, value of name]. The left side is visited first, so argument order
            // follows reading order.
            Visit(b.Left);
            string left = m_conditionParts.Pop();
            string right = "NULL";
            // A null literal on the right is never visited, so no argument is added and NULL is
            // written inline.
            if (!IsNull(b.Right))
            {
                Visit(b.Right);
                right = m_conditionParts.Pop();
            }
            m_conditionParts.Push(String.Format("({0} {1} {2})", left, operand, right));
            return b;
        }

        /// <summary>
        /// 处理成员：实体的属性为列名，其它成员（闭包变量等）取值作为参数
        /// </summary>
        protected override Expression VisitMember(MemberExpression m)
        {
            // Only members read directly off the lambda parameter become columns, using the member
            // name alone. A closure variable's member sits on a constant, so it falls through to
            // AddArgument.
            if (m.Expression != null && m.Expression.NodeType == ExpressionType.Parameter)
            {
                m_conditionParts.Push(m.Member.Name);
                return m;
            }
            return AddArgument(m);
        }

        /// <summary>
        /// 处理常数
        /// </summary>
        protected override Expression VisitConstant(ConstantExpression c)
        {
            return AddArgument(c);
        }

        /// <summary>
        /// 处理一元操作：NOT 与类型转换
        /// </summary>
        protected override Expression VisitUnary(UnaryExpression u)
        {
            switch (u.NodeType)
            {
                case ExpressionType.Not:
                    Visit(u.Operand);
                    // Pops the operand's fragment and wraps it; for example, !x.Is_del becomes
                    // (NOT Is_del).
                    m_conditionParts.Push(String.Format("(NOT {0})", m_conditionParts.Pop()));
                    return u;
                case ExpressionType.Convert:
                case ExpressionType.ConvertChecked:
                    // The conversion is dropped and only its operand's fragment is pushed, so
                    // casts around a column or value leave no trace in the SQL.
                    Visit(u.Operand);
                    return u;
                default:
                    return AddArgument(u);
            }
        }

        /// <summary>
        /// 方法调用在生成时求值，结果作为参数
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression m)
        {
            // Evaluated once at build time, so the call can use only values available then and
            // cannot refer to the entity parameter.
            return AddArgument(m);
        }

        private Expression AddArgument(Expression expression)
        {
            object value = expression is ConstantExpression
                ? ((ConstantExpression)expression).Value
                : Expression.Lambda(expression).Compile().DynamicInvoke();
            m_arguments.Add(value);
            // The doubled braces emit literal braces. With three arguments collected, the fragment
            // is {2}, the index of the value just added.
            m_conditionParts.Push(String.Format("{{{0}}}", m_arguments.Count - 1));
            return expression;
        }

        private static bool IsNull(Expression expression)
        {
            ConstantExpression constant = expression as ConstantExpression;
            return constant != null && constant.Value == null;
        }
    }
}

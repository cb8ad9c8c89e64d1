/*
 * Turns a lambda such as () => obj.Name into the name of the property it reads, and throws for a
 * null expression, a body that is not a member access, a member that is not a property, or a
 * static property.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace LorveZo.Tool.Extension
{
    /// <summary>
    /// 强类型属性名称获取工具
    /// </summary>
    public static class PropertyNameExtractor
    {
        /// <summary>
        /// 获取指定属性表达式的属性名称
        /// 例如：PropertyNameExtractor.Extract(() => viewEntity.Id); // 返回"Id"
        /// </summary>
        /// <typeparam name="T">该参数可省略，因为编译器能推断</typeparam>
        /// <param name="propertyExpression">Lamada表达式</param>
        public static string Extract<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // Only a direct member access at the body root passes; a conversion or method call
            // there fails this cast.
            var body = propertyExpression.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("不是成员表达式", "propertyExpression");
            }

            var property = body.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("成员不为属性", "propertyExpression");
            }

            // GetGetMethod(true) also returns non-public getters, and the static check is made on
            // that getter.
            var getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("属性为静态属性", "propertyExpression");
            }
            return body.Member.Name;
        }
    }
}

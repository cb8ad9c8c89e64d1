/*
 * Converts strings to primitive values without throwing on bad input. Each parser calls the
 * framework TryParse and returns a fallback value when parsing fails. To(Type) picks the parser by
 * exact type match, and To<T> casts that boxed result.
 */
namespace WpfClient.Modules.Baidu.Util
{
    using System;

    /// <summary>
    /// 字符串扩展
    /// </summary>
    public static class StringExtension
    {

        /// <summary>
        /// 转为目标类型
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="str">原字符串</param>
        /// <returns>转换结果</returns>
        public static T To<T>(this string str)
        {
            Type type = typeof(T);
            return (T)str.To(type);
        }

        /// <summary>
        /// 转为目标类型
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="typeInfo">目标类型信息</param>
        /// <returns>转换结果</returns>
        public static object To(this string str, Type typeInfo)
        {
            // Reference types, including string, skip every branch and return null. So do value
            // types without a branch: typeof(long) gives null.
            if (!typeInfo.IsClass)
            {
                if (typeInfo == typeof(int))
                {
                    // The default fallback of 0 is used, so "abc" becomes a boxed 0.
                    return str.ToInt32();
                }

                if (typeInfo == typeof(double))
                {
                    return str.ToDouble();
                }

                if (typeInfo == typeof(float))
                {
                    return str.ToSingle();
                }

                if (typeInfo == typeof(bool))
                {
                    return str.ToBoolean();
                }

                if (typeInfo == typeof(DateTime))
                {
                    // Text that cannot be parsed becomes DateTime.MinValue.
                    return str.ToDateTime(DateTime.MinValue);
                }
            }

            return null;
        }

        /// <summary>
        /// 转为整数
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="defualtValue">转换失败默认值</param>
        /// <returns>转换结果</returns>
        public static int ToInt32(this string str, int defualtValue = 0)
        {
            int result;
            // TryParse fails on null, on non-numeric text and on overflow, so "3000000000" returns
            // the fallback value instead of throwing.
            if (!int.TryParse(str, out result))
            {
                result = defualtValue;
            }

            return result;
        }

        /// <summary>
        /// 转为双精度浮点数
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="defualtValue">转换失败默认值</param>
        /// <returns>转换结果</returns>
        public static double ToDouble(this string str, double defualtValue = 0.0d)
        {
            double result;
            // Parsing follows the current culture, so whether "1.5" or "1,5" reads as one and a
            // half depends on the thread's culture settings.
            if (!double.TryParse(str, out result))
            {
                result = defualtValue;
            }

            return result;
        }

        /// <summary>
        /// 转为单精度浮点数
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="defualtValue">转换失败默认值</param>
        /// <returns>转换结果</returns>
        public static float ToSingle(this string str, float defualtValue = 0.0f)
        {
            float result;
            if (!float.TryParse(str, out result))
            {
                result = defualtValue;
            }

            return result;
        }

        /// <summary>
        /// 转为布尔值
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <returns>转换结果</returns>
        public static bool ToBoolean(this string str)
        {
            bool result;
            // The TryParse result is ignored because its out value is false on failure. Only
            // "true" in any letter case gives true, and anything else, including null, gives
            // false.
            bool.TryParse(str, out result);
            return result;
        }

        /// <summary>
        /// 转为时间
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="defualtValue">转换失败默认值</param>
        /// <returns>转换结果</returns>
        public static DateTime ToDateTime(this string str, DateTime defualtValue)
        {
            DateTime result;
            // Failure returns the caller's fallback rather than TryParse's own MinValue.
            if (!DateTime.TryParse(str, out result))
            {
                result = defualtValue;
            }

            return result;
        }
    }
}

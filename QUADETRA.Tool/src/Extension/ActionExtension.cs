/*
 * Null-tolerant helpers for Action and Action<T> delegates, where a null delegate is skipped
 * instead of invoked. DoSafely does the null check, SequenceInvoke runs two delegates in order
 * through it, and Combine packs that ordered pair into a new delegate to be stored and called
 * later.
 */
using System;

namespace LorveZo.Tool.Extension
{
    /// <summary>
    /// 委托扩展类
    /// </summary>
    public static class ActionExtension
    {
        /// <summary>
        /// 安全的执行委托，委托为空时，不执行
        /// </summary>
        public static void DoSafely(this Action action)
        {
            if (action != null)
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// 按照【先父后子】顺序执行
        /// </summary>
        public static void SequenceInvoke(this Action action, Action successor)
        {
            // Both calls go through DoSafely, so either delegate may be null: with action null
            // only successor runs, and with both null nothing happens.
            action.DoSafely();
            successor.DoSafely();
        }

        /// <summary>
        /// 组合两个委托，按照【先父后子】顺序执行
        /// </summary>
        public static Action Combine(this Action action, Action successor)
        {
            // The pair is captured, not invoked; nothing runs until the returned delegate is
            // called, and the null checks happen at that later moment.
            return new Action(() => action.SequenceInvoke(successor));
        }

        /// <summary>
        /// 安全的执行带参数的委托，委托为空时，不执行
        /// </summary>
        public static void DoSafely<T>(this Action<T> action, T parameter)
        {
            if (action != null)
            {
                action.Invoke(parameter);
            }
        }

        /// <summary>
        /// 对象与委托均不为空时，以该对象为参数执行委托
        /// </summary>
        public static void DoSafely<T>(this T obj, Action<T> action)
        {
            // Unlike the overload above, the argument must also be non-null; a null obj skips the
            // call even when action is set.
            if (obj != null && action != null)
            {
                action.Invoke(obj);
            }
        }

        /// <summary>
        /// 按照【先父后子】顺序执行带参数的委托
        /// </summary>
        public static void SequenceInvoke<T>(this Action<T> action, Action<T> successor, T parameter)
        {
            DoSafely<T>(action, parameter);
            DoSafely<T>(successor, parameter);
        }

        /// <summary>
        /// 组合两个带参数的委托，按照【先父后子】顺序执行
        /// </summary>
        public static Action<T> Combine<T>(this Action<T> action, Action<T> successor)
        {
            return new Action<T>(t =>
            {
                // SafetyWrap is applied on each call of the combined delegate, so a null action or
                // successor is skipped and the other one still receives t.
                action.SafetyWrap()(t);
                successor.SafetyWrap()(t);
            });
        }

        /// <summary>
        /// 包装委托，委托为空时，不执行
        /// </summary>
        public static Action<T> SafetyWrap<T>(this Action<T> action)
        {
            // The returned wrapper is never null, even when action is null; invoking it then does
            // nothing.
            return new Action<T>(t =>
            {
                if (action != null)
                {
                    action.Invoke(t);
                }
            });
        }
    }
}

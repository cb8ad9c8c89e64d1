/*
 * Loop helpers: a null-tolerant ForEach over any sequence, a counted For with a step, and Repeat,
 * which runs For from 0 up to times with step 1.
 */
using System;
using System.Collections.Generic;
namespace LorveZo.Tool.Extension
{
    /// <summary>
    /// 循环迭代功能增强
    /// </summary>
    public static class Loop
    {
        /// <summary>
        /// 对集合中的每一个元素执行指定的操作
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // A null sequence or null action returns without doing anything rather than throwing.
            if (enumerable == null || action == null) return;

            foreach (var element in enumerable)
            {
                action.Invoke(element);
            }
        }

        /// <summary>
        /// 指定范围的顺序循环
        /// </summary>
        public static void For(int start, int end, Action action,int step = 1)
        {
            // The parameterless action is wrapped in a lambda that ignores the index.
            For(start,end,i => action(),step);
        }


        /// <summary>
        /// 指定范围的顺序循环
        /// </summary>
        public static void For(int start, int end, Action<int> action, int step = 1)
        {
            if (action == null) return;

            // The end is exclusive: For(0, 10, a, 3) calls a with 0, 3, 6 and 9, and when start is
            // not below end nothing runs.
            for (int i = start; i < end; i += step)
            {
                action(i);
            }
        }
        /// <summary>
        /// 执行指定次数的循环
        /// </summary>
        public static void Repeat(int times, Action action)
        {
            // Repeat(3, a) runs a three times, with indices 0, 1 and 2; zero or a negative count
            // runs nothing.
            For(0, times, action, 1);
        }

        /// <summary>
        /// 执行指定次数的循环
        /// </summary>
        public static void Repeat(int times, Action<int> action)
        {
            For(0, times, action, 1);
        }
    }
}

using System;
using System.Collections.Generic;

namespace WpfClient.Modules.Meituan.Util
{
    /// <summary>
    /// 对象交换者
    /// </summary>
    public static class Swapper
    {
        /// <summary>
        /// 当第一个比第二个大时进行交换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        public static void SwapIfBigger<T>(ref T t1, ref T t2) where T : IComparer<T>
        {
            Swap(ref t1, ref t2, (o1, o2) => o1.Compare(o1, o2) > 0);
        }

        /// <summary>
        /// 当第一个比第二个小时进行交换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        public static void SwapIfSmaller<T>(ref T t1, ref T t2) where T : IComparer<T>
        {
            Swap(ref t1, ref t2, (o1, o2) => o1.Compare(o1, o2) < 0);
        }

        /// <summary>
        /// 根据条件进行对象交换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <param name="condition"></param>
        public static void Swap<T>(ref T t1, ref T t2, Func<T, T, bool> condition)
        {
            // A null condition leaves both values untouched.
            if (condition == null)
            {
                return;
            }

            if (condition(t1, t2))
            {
                // Both refs are written, so the caller's variables swap in place.
                T temp = t2;
                t2 = t1;
                t1 = temp;
            }
        }
    }
}

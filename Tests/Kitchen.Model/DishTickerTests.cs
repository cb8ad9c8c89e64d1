/*
 * Checks that each listed kitchen model type can be garbage collected once nothing refers to it,
 * by creating an instance held only through a WeakReference and forcing collections until it dies
 * or time runs out.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Kitchen.Model.Dishes;
using Kitchen.Model.DishesGrouping;
using Xunit;

namespace QUADETRA.Tests.KitchenModel
{
    public class DishTickerTests
    {
        /// <summary>
        /// NoInlining keeps the created object in this separate frame, so no local of the test
        /// method roots it; only the weak reference leaves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference Create(Type type)
        {
            return new WeakReference(Activator.CreateInstance(type));
        }

        /// <summary>Each dish or list item ticks once a second; once dropped it is collected and its ticker ends.</summary>
        [Theory]
        [InlineData(typeof(MDishes))]
        [InlineData(typeof(TakeOutOrderDishes))]
        [InlineData(typeof(IsCookingList))]
        [InlineData(typeof(RecomList))]
        [InlineData(typeof(TakeList))]
        public void DroppedItemIsCollected(Type type)
        {
            WeakReference item = Create(type);
            // Polls at most 20 times, 100 ms apart (about two seconds), collecting and running
            // finalizers each round and stopping early once the object is gone.
            for (int i = 0; i < 20 && item.IsAlive; i++)
            {
                Thread.Sleep(100);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Assert.False(item.IsAlive);
        }
    }
}

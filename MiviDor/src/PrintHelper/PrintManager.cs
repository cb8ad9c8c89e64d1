/*
 * Routes orders to the matching PrintHelper routine by order type through a lazily created
 * singleton, and writes elapsed times of some routes to Trace. Order types without a case in a
 * given switch print nothing from that method.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LorveZo.DataTransportObject.Print;
using LorveZo.Tool.Common;
using LorveZo.Tool.TraceManager;

namespace MiviDor.PrintHelper
{
    public class PrintManager
    {
        /// <summary>
        /// Guards only the creation of instance; the print calls made through the singleton take no
        /// lock here.
        /// </summary>
        public static readonly object obj_lock = new object();

        /// <summary>
        /// Public, so callers can create instances besides Instance. The class keeps no
        /// per-instance state, so every instance behaves the same.
        /// </summary>
        public PrintManager()
            : base()
        {

        }

        private static PrintManager instance;
        public static PrintManager Instance
        {
            get
            {
                // Every read takes the lock, so the first caller creates the instance and all
                // later callers get the same object.
                lock (PrintManager.obj_lock)
                {
                    if (instance == null)
                    {
                        instance = new PrintManager();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// 下单打印
        /// </summary>
        /// <param name="order"></param>
        public void OrderPrint(Order order)
        {
            // Only Snack and SnackCashCheckout print here; Takeaway, Dining, VIP and any other
            // type return without printing.
            switch (order.OrderType)
            {
                case OrderTypeEnum.Snack:
                    PrintHelper.SnackPrint(order);
                    break;
                case OrderTypeEnum.SnackCashCheckout:
                    // Timing covers only the cash-checkout route, and the elapsed milliseconds go
                    // to Trace listeners rather than the system log.
                    Stopwatch stop = new Stopwatch();
                    stop.Start();
                    PrintHelper.SnackCashCheckoutPrint(order);
                    System.Diagnostics.Trace.WriteLine(string.Format("SnackCashCheckoutPrint总耗时:{0} ms", stop.ElapsedMilliseconds));
                    break;
                case OrderTypeEnum.Takeaway:
                    break;
                case OrderTypeEnum.Dining:
                    break;
                case OrderTypeEnum.VIP:
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// 厨房打印
        /// </summary>
        /// <param name="order"></param>
        public void OrderKitchenPrint(Order order)
        {
            // The stopwatch starts before the switch, so the Trace line is written even for types
            // that print nothing.
            Stopwatch stop = new Stopwatch();
            stop.Start();

            switch (order.OrderType)
            {
                case OrderTypeEnum.Snack:
                    PrintHelper.SnackOrderKitchenPrint(order);
                    break;
                case OrderTypeEnum.Takeaway:
                    PrintHelper.TakeawayKitchenPrint(order);
                    break;
                case OrderTypeEnum.Dining:
                    break;
                case OrderTypeEnum.VIP:
                    break;
                default:
                    break;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("OrderKitchenPrint总耗时:{0} ms", stop.ElapsedMilliseconds));
        }

        /// <summary>
        /// 结账打印
        /// </summary>
        /// <param name="order"></param>
        public void CheckoutPrint(Order order)
        {
            Stopwatch stop = new Stopwatch();
            stop.Start();
            switch (order.OrderType)
            {
                // Checkout printing covers Snack and Takeaway; other types only produce the Trace
                // line.
                case OrderTypeEnum.Snack:
                    PrintHelper.SnackCheckoutPrint(order);
                    break;
                case OrderTypeEnum.Takeaway:
                    PrintHelper.TakeawayCheckoutPrint(order);
                    break;
                case OrderTypeEnum.Dining:
                    break;
                case OrderTypeEnum.VIP:
                    break;
                default:
                    break;
            }

            System.Diagnostics.Trace.WriteLine(string.Format("CheckoutPrint总耗时:{0} ms",stop.ElapsedMilliseconds));
        }

        /// <summary>
        /// 打印预定记录
        /// </summary>
        /// <param name="lists"></param>
        public void PrintPredetermineRecord(List<LorveZo.DataTransportObject.PredetermineModel.CReservationByRespondPredetermineDTO> lists)
        {
            // Both overloads pass their argument unchanged to PrintHelper: one takes a list of
            // reservation records, the other a single id.
            PrintHelper.PrintPredetermineRecord(lists);
        }
        /// <summary>
        /// 打印预定记录
        /// </summary>
        /// <param name="id"></param>
        public void PrintPredetermineRecord(int id)
        {
            PrintHelper.PrintPredetermineRecord(id);
        }

        /// <summary>
        /// RePrintRechargeRecord passes true as the third argument and PrintPointUpdate passes
        /// false; the content and title go through unchanged.
        /// </summary>
        public void RePrintRechargeRecord(string rechargeContent, string title)
        {
            PrintHelper.RePrintRechargeRecord(rechargeContent, title, true);
        }
        public void PrintPointUpdate(string pointUpdateContent, string title)
        {
            PrintHelper.RePrintRechargeRecord(pointUpdateContent, title, false);
        }
    }
}

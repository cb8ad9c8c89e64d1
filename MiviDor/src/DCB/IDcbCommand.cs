/*
 * Declares the command set a DCB handler must implement, one void method per operation.
 * Twenty-five of them share the same three parameters: a string array plus two string lists.
 * SendSMS takes a second string array ahead of these, and ShutDownSystem takes none. No member
 * returns a value, so callers get nothing back through the return type.
 */
using System.Collections.Generic;

namespace MiviDor.DCB
{
    /// <summary>
    /// Implementers must supply all twenty-seven members, even an operation they do not support,
    /// because the interface has no default bodies.
    /// </summary>
    public interface IDcbCommand
    {
        /// <summary>
        /// The shared shape lets a caller invoke any of these operations in the same way, passing
        /// the same array and the same two lists.
        /// </summary>
        void OpenSeat(string[] strT2, List<string> listT, List<string> listR);

        void ChangeSeat(string[] strT2, List<string> listT, List<string> listR);

        void Login(string[] strT2, List<string> listT, List<string> listR);

        void ChangePassword(string[] strT2, List<string> listT, List<string> listR);

        void combineSeat(string[] strT2, List<string> listT, List<string> listR);

        void QueryReservation(string[] strT2, List<string> listT, List<string> listR);

        void ModifyHeader(string[] strT2, List<string> listT, List<string> listR);

        void OrderGoods(string[] strT2, List<string> listT, List<string> listR);

        void AddGoods(string[] strT2, List<string> listT, List<string> listR);

        void GTMethod(string[] strT2, List<string> listT, List<string> listR);

        void UrgeSeat(string[] strT2, List<string> listT, List<string> listR);

        void UrgeGoodsByCategory(string[] strT2, List<string> listT, List<string> listR);

        void UrgeGoodsById(string[] strT2, List<string> listT, List<string> listR);

        void ReturnedGoods(string[] strT2, List<string> listT, List<string> listR);

        void QueryBill(string[] strT2, List<string> listT, List<string> listR);

        void SummaryEmptySeats(string[] strT2, List<string> listT, List<string> listR);

        void QueryEmptySeatByType(string[] strT2, List<string> listT, List<string> listR);

        void QuerySeatStatus(string[] strT2, List<string> listT, List<string> listR);

        void ReservationSummary(string[] strT2, List<string> listT, List<string> listR);

        void GQLBMethod(string[] strT2, List<string> listT, List<string> listR);

        void QueryReservationBySeatNum(string[] strT2, List<string> listT, List<string> listR);

        void ZSCPMethod(string[] strT2, List<string> listT, List<string> listR);

        void PrintBill(string[] strT2, List<string> listT, List<string> listR);

        void DXFDMethod(string[] strT2, List<string> listT, List<string> listR);

        void RequestCheckout(string[] strT2, List<string> listT, List<string> listR);

        /// <summary>
        /// Unlike the other commands, this one also receives strT1 as its first argument, so a
        /// caller must pass two arrays here.
        /// </summary>
        void SendSMS(string[] strT1, string[] strT2, List<string> listT, List<string> listR);

        /// <summary>
        /// This is the only member with no arguments, so it cannot read or fill the lists the other
        /// commands receive.
        /// </summary>
        void ShutDownSystem();
    }
}

/*
 * Groups one order's header data (ids, table, name, type, remarks and two DateTimes) with its
 * MDishes lines in an ObservableCollection. None of the setters here raise PropertyChanged, so
 * header edits are not pushed to bound views. Adds and removes on DishesList are reported by the
 * collection itself. Each MDishes in the list runs its own one-second loop, so lines keep ticking
 * while this order holds them.
 */
using Kitchen.Model.Dishes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Kitchen.Model.Order
{
    public class OrderDishes : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        private string _Order_ID;
        /// <summary>
        /// 订单ID
        /// </summary>
        public string Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 订单编号
        /// </summary>
        private string _Order_Code;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string Order_Code
        {
            get { return _Order_Code; }
            set { _Order_Code = value; }
        }

        /// <summary>
        /// 桌台名字
        /// </summary>
        private string _Table_Name;
        /// <summary>
        /// 桌台名字
        /// </summary>
        public string Table_Name
        {
            get { return _Table_Name; }
            set { _Table_Name = value; }
        }

        /// <summary>
        /// 订单名称（预定人）
        /// </summary>
        private string _Order_Name;
        /// <summary>
        /// 订单名称（预定人）
        /// </summary>
        public string Order_Name
        {
            get { return _Order_Name; }
            set { _Order_Name = value; }
        }

        /// <summary>
        /// 订单类型
        /// </summary>
        private string _Order_Type;
        /// <summary>
        /// 订单类型
        /// </summary>
        public string Order_Type
        {
            get { return _Order_Type; }
            set { _Order_Type = value; }
        }

        /// <summary>
        /// 订单备注
        /// </summary>
        private string _Order_Remarks;
        /// <summary>
        /// 订单备注
        /// </summary>
        public string Order_Remarks
        {
            get { return _Order_Remarks; }
            set { _Order_Remarks = value; }
        }

        /// <summary>
        /// 下单时间
        /// </summary>
        private DateTime _Order_Date;
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime Order_Date
        {
            // Order_Date and Order_RoomDate hold DateTime.MinValue until assigned.
            get { return _Order_Date; }
            set { _Order_Date = value; }
        }
        /// <summary>
        /// 开台时间
        /// </summary>
        private DateTime _Order_RoomDate;

        /// <summary>
        /// 开台时间
        /// </summary>
        public DateTime Order_RoomDate
        {
            get { return _Order_RoomDate; }
            set { _Order_RoomDate = value; }
        }

        /// <summary>
        /// Created eagerly so DishesList is not null on a new instance. The setter below can still
        /// replace it, including with null.
        /// </summary>
        private ObservableCollection<MDishes> _DishesList = new ObservableCollection<MDishes>();

        public ObservableCollection<MDishes> DishesList
        {
            get { return _DishesList; }
            // Assigning a new collection raises no notification, so a view bound to the previous
            // collection keeps showing it.
            set { _DishesList = value; }
        }

    }
}

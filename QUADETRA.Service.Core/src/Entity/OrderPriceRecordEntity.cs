/*
 * Records one price change for an order as plain properties over private fields, with nothing
 * validated or derived. It mirrors OrderPriceRecordBackEntity member for member in name, type and
 * order, so the two can be copied into each other by direct assignment. Pay_type, Action and Value
 * are separate values, and this class enforces no relation between them.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 订单价格变动日志

    /// </summary>
    public class OrderPriceRecordEntity
    {
        /// <summary>
        /// With no initialisers, a fresh record reads 0 for every int and for the decimal Value,
        /// and null for the four string fields.
        /// </summary>
        private int _id;
        private int _order_id;
        private int _server_id;
        private string _pay_type;
        private int _payment_id;
        /// <summary>
        /// Is_syn begins at 0, the documented unsynchronised code, so a new record needs an
        /// explicit 1 before it reads as synchronised.
        /// </summary>
        private int _is_syn;
        /// <summary>
        /// Value is decimal, so money amounts are held exactly, for example 0.10 + 0.20 gives
        /// exactly 0.30.
        /// </summary>
        private decimal _value;
        /// <summary>
        /// Action is free text, so a value outside the documented add and reduce is stored without
        /// complaint.
        /// </summary>
        private string _action;
        /// <summary>
        /// Created is an int, so it cannot exceed 2147483647, and nothing here converts it to or
        /// from a date.
        /// </summary>
        private int _created;
        private string _table;
        /// <summary>
        /// Primary_id is only meaningful together with Table, but the two are set independently and
        /// never cross-checked.
        /// </summary>
        private int _primary_id;
        private string _log;
        private int _cashier_id;
        /// <summary>
        /// Is_delete starts at 0, the not-deleted code.
        /// </summary>
        private int _is_delete;
        /// <summary>
        /// Refund_num is an int count kept apart from Value, so no amount is derived from it here.
        /// </summary>
        private int _refund_num;
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// 订单id
        /// </summary>
        public int Order_id
        {
            get
            {
                return _order_id;
            }
            set
            {
                _order_id = value;
            }
        }

        /// <summary>
        /// 接单店铺id
        /// </summary>
        public int Server_id
        {
            get
            {
                return _server_id;
            }
            set
            {
                _server_id = value;
            }
        }

        /// <summary>
        /// 支付类型 income：收款金额，refund：退菜金额
        /// </summary>
        public string Pay_type
        {
            get
            {
                return _pay_type;
            }
            set
            {
                _pay_type = value;
            }
        }

        /// <summary>
        /// 支付方式id
        /// </summary>
        public int Payment_id
        {
            get
            {
                return _payment_id;
            }
            set
            {
                _payment_id = value;
            }
        }

        /// <summary>
        /// 同步状态 0：未同步，1：已同步
        /// </summary>
        public int Is_syn
        {
            get
            {
                return _is_syn;
            }
            set
            {
                _is_syn = value;
            }
        }

        /// <summary>
        /// 收入金额/退菜金额
        /// </summary>
        public decimal Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// 动作 add：新增，reduce：减少
        /// </summary>
        public string Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        /// <summary>
        /// 创建时间,时间戳
        /// </summary>
        public int Created
        {
            get
            {
                return _created;
            }
            set
            {
                _created = value;
            }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string Table
        {
            get
            {
                return _table;
            }
            set
            {
                _table = value;
            }
        }

        /// <summary>
        /// 表id
        /// </summary>
        public int Primary_id
        {
            get
            {
                return _primary_id;
            }
            set
            {
                _primary_id = value;
            }
        }

        /// <summary>
        /// 日志备注
        /// </summary>
        public string Log
        {
            get
            {
                return _log;
            }
            set
            {
                _log = value;
            }
        }

        /// <summary>
        /// 收银员id
        /// </summary>
        public int Cashier_id
        {
            get
            {
                return _cashier_id;
            }
            set
            {
                _cashier_id = value;
            }
        }

        /// <summary>
        /// 是否删除，0：未删除，1：已删除
        /// </summary>
        public int Is_delete
        {
            get
            {
                return _is_delete;
            }
            set
            {
                _is_delete = value;
            }
        }
        public int Refund_num
        {
            get
            {
                return _refund_num;
            }
            set
            {
                _refund_num = value;
            }
        }
    }
}

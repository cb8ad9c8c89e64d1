/*
 * Describes one price change entry for an order as a set of independent properties, each a
 * straight read and write of its private field. It has the same members, with the same types and
 * in the same order, as OrderPriceRecordEntity, so values can be copied across property by
 * property with no conversion. Nothing is validated or computed, and no rule here ties the sign of
 * Value to Action or Pay_type.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 订单价格变动日志
    /// </summary>
    public class OrderPriceRecordBackEntity
    {
        /// <summary>
        /// No field has an initialiser, so a new instance reads 0 for every numeric field, Value
        /// included, and null for Pay_type, Action, Table and Log.
        /// </summary>
        private int _id;
        private int _order_id;
        private int _server_id;
        private string _pay_type;
        private int _payment_id;
        /// <summary>
        /// Is_syn starts at 0, which the documented codes treat as not yet synchronised, so a newly
        /// built record reads as unsynchronised until it is set.
        /// </summary>
        private int _is_syn;
        /// <summary>
        /// Value is decimal, so an amount such as 12.50 keeps its exact cents.
        /// </summary>
        private decimal _value;
        private string _action;
        /// <summary>
        /// Created is an Int32, so any timestamp stored in it must fit within 2147483647.
        /// </summary>
        private int _created;
        /// <summary>
        /// Table and Primary_id are stored as an unrelated string and int, and nothing here checks
        /// that they point to an existing row.
        /// </summary>
        private string _table;
        private int _primary_id;
        private string _log;
        private int _cashier_id;
        /// <summary>
        /// Is_delete defaults to 0, the not-deleted code, so a record counts as live unless it is
        /// set otherwise.
        /// </summary>
        private int _is_delete;
        /// <summary>
        /// Refund_num is a whole-number int, unlike the decimal Value, so it cannot store a partial
        /// quantity.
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

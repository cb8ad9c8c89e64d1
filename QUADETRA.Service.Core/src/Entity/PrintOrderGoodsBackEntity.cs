/*
 * Holds one flat row that pairs printer task values (device sid, ip, order id, task id) with
 * ordered goods values (line id, goods id, quantity, price, type), plus an Actions string. The
 * properties are independent pass-throughs to private fields, with no validation. The members
 * match PrintOrderGoodsEntity one for one in name and type, so copying between the two is a
 * straight property-by-property assignment.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrintOrderGoodsBackEntity
    {
        /// <summary>
        /// No initialisers are used, so unset ids and decimals read 0 and unset strings read null.
        /// </summary>
        private int _id;
        private string _cprintertask_device_sid;
        /// <summary>
        /// The ip is a plain string, and no address format is checked.
        /// </summary>
        private string _cprintertask_ip;
        private int _cordergood_id;
        /// <summary>
        /// Quantity and price are decimal and kept separately, so the caller must compute a line
        /// total, for example 3 × 8.50 = 25.50.
        /// </summary>
        private decimal _cordergood_goods_num;
        private decimal _cordergood_price;
        private string _cordergood_goods_type;
        private int _cprintertask_order_id;
        /// <summary>
        /// CPrinterTask_id and COrderGood_id are independent ints, and nothing here links a task to
        /// a specific goods line.
        /// </summary>
        private int _cprintertask_id;
        private int _cordergood_goods_id;
        /// <summary>
        /// Actions is free text, and this class defines no allowed values for it.
        /// </summary>
        private string _actions;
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

        public string CPrinterTask_device_sid
        {
            get
            {
                return _cprintertask_device_sid;
            }
            set
            {
                _cprintertask_device_sid = value;
            }
        }

        public string CPrinterTask_ip
        {
            get
            {
                return _cprintertask_ip;
            }
            set
            {
                _cprintertask_ip = value;
            }
        }

        /// <summary>
        /// 订单菜品ID
        /// </summary>
        public int COrderGood_id
        {
            get
            {
                return _cordergood_id;
            }
            set
            {
                _cordergood_id = value;
            }
        }

        public decimal COrderGood_goods_num
        {
            get
            {
                return _cordergood_goods_num;
            }
            set
            {
                _cordergood_goods_num = value;
            }
        }

        public decimal COrderGood_price
        {
            get
            {
                return _cordergood_price;
            }
            set
            {
                _cordergood_price = value;
            }
        }

        public string COrderGood_goods_type
        {
            get
            {
                return _cordergood_goods_type;
            }
            set
            {
                _cordergood_goods_type = value;
            }
        }

        public int CPrinterTask_order_id
        {
            get
            {
                return _cprintertask_order_id;
            }
            set
            {
                _cprintertask_order_id = value;
            }
        }

        public int CPrinterTask_id
        {
            get
            {
                return _cprintertask_id;
            }
            set
            {
                _cprintertask_id = value;
            }
        }

        public int COrderGood_goods_id
        {
            get
            {
                return _cordergood_goods_id;
            }
            set
            {
                _cordergood_goods_id = value;
            }
        }

        public string Actions
        {
            get
            {
                return _actions;
            }
            set
            {
                _actions = value;
            }
        }

    }
}

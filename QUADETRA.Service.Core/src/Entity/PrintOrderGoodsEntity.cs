/*
 * Represents one printable goods line as a flat record: the printer task part holds device sid,
 * ip, order id and task id, and the order goods part holds line id, goods id, quantity, price and
 * type, with Actions alongside. Each property only reads or writes its own field, so nothing is
 * validated or derived. It shares every member, by name and type, with PrintOrderGoodsBackEntity.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrintOrderGoodsEntity
    {
        /// <summary>
        /// Every field relies on its default, so a new instance has 0 for ints and decimals and
        /// null for strings.
        /// </summary>
        private int _id;
        private string _cprintertask_device_sid;
        /// <summary>
        /// The ip is kept as text exactly as assigned, with no parsing.
        /// </summary>
        private string _cprintertask_ip;
        private int _cordergood_id;
        /// <summary>
        /// Decimal quantity allows fractional amounts such as 1.5, and no line total is kept, so
        /// 1.5 × 20.00 = 30.00 is left to the caller.
        /// </summary>
        private decimal _cordergood_goods_num;
        private decimal _cordergood_price;
        private string _cordergood_goods_type;
        private int _cprintertask_order_id;
        /// <summary>
        /// CPrinterTask_id and CPrinterTask_order_id are not checked against each other or against
        /// COrderGood_id.
        /// </summary>
        private int _cprintertask_id;
        private int _cordergood_goods_id;
        /// <summary>
        /// Actions accepts any string, including null.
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

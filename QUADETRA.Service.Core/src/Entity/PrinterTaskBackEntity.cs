/*
 * Holds one print job: the target ip and device, the content, order and payment ids, creation and
 * print times, done and success flags, a failure message, the print type and repeat settings. Each
 * property reads or writes its own private field, with nothing derived. It has the same members
 * and types as PrinterTaskEntity, so values move between the two by direct assignment.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrinterTaskBackEntity
    {
        /// <summary>
        /// With no initialisers, a new task reads 0 for every int, including Is_done, Is_succ and
        /// Print_time, and null for ip, content, failure message, name and device sid.
        /// </summary>
        private int _id;
        private int _is_done;
        private string _ip;
        private string _content;
        /// <summary>
        /// Created and Print_time are separate ints, and nothing sets Print_time when Is_done
        /// changes.
        /// </summary>
        private int _created;
        private int _print_time;
        /// <summary>
        /// Is_succ and Failure_msg are independent, so a failed task can have a null message and a
        /// successful one can still carry text.
        /// </summary>
        private int _is_succ;
        private string _failure_msg;
        /// <summary>
        /// Print_type is an int here, unlike the string Print_type of PrintTextEntity, so comparing
        /// the two needs a conversion.
        /// </summary>
        private int _print_type;
        private int _order_id;
        /// <summary>
        /// Print_repeat, Print_repeat_times and Times are three unrelated ints here, and this class
        /// neither increments nor compares any counter.
        /// </summary>
        private int _print_repeat;
        private int _print_repeat_times;
        private int _times;
        private string _name;
        private string _device_sid;
        /// <summary>
        /// Payment_id is a plain int, and an unset instance also reads 0.
        /// </summary>
        private int _payment_id;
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
        /// 是否已完成
        /// </summary>
        public int Is_done
        {
            get
            {
                return _is_done;
            }
            set
            {
                _is_done = value;
            }
        }

        public string Ip
        {
            get
            {
                return _ip;
            }
            set
            {
                _ip = value;
            }
        }

        /// <summary>
        /// 打印内容
        /// </summary>
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }

        /// <summary>
        /// 创建时间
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
        /// 打印时间
        /// </summary>
        public int Print_time
        {
            get
            {
                return _print_time;
            }
            set
            {
                _print_time = value;
            }
        }

        public int Is_succ
        {
            get
            {
                return _is_succ;
            }
            set
            {
                _is_succ = value;
            }
        }

        public string Failure_msg
        {
            get
            {
                return _failure_msg;
            }
            set
            {
                _failure_msg = value;
            }
        }

        public int Print_type
        {
            get
            {
                return _print_type;
            }
            set
            {
                _print_type = value;
            }
        }

        /// <summary>
        /// 订单ID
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

        public int Print_repeat
        {
            get
            {
                return _print_repeat;
            }
            set
            {
                _print_repeat = value;
            }
        }

        public int Print_repeat_times
        {
            get
            {
                return _print_repeat_times;
            }
            set
            {
                _print_repeat_times = value;
            }
        }

        public int Times
        {
            get
            {
                return _times;
            }
            set
            {
                _times = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Device_sid
        {
            get
            {
                return _device_sid;
            }
            set
            {
                _device_sid = value;
            }
        }

        /// <summary>
        /// 支付记录ID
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
    }
}

/*
 * Holds one hand-over record as a plain property bag: ids for the server copy, user and cashier, a
 * long Vcode, start and end times as ints, the device, a delivery flag and the printed Body text.
 * Each property is a get/set over a private field with no validation, so values are stored exactly
 * as assigned.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 交班统计
    /// </summary>
    public class HandOverEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _server_id;
        
        /// <summary>
        /// 保存服务器ID，唯一标识符
        /// </summary>
        public int Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// Vcode is a long, unlike the int ids beside it, so it can hold values above int.MaxValue
        /// (2147483647).
        /// </summary>
        private long _vcode;

        /// <summary>
        /// 交班code
        /// </summary>
        public long Vcode
        {
            get { return _vcode; }
            set { _vcode = value; }
        }
        private int _user_id;

        /// <summary>
        /// 商家顾客id
        /// </summary>
        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private int _cashier_id;

        /// <summary>
        /// 收银员
        /// </summary>
        public int Cashier_id
        {
            get { return _cashier_id; }
            set { _cashier_id = value; }
        }
        /// <summary>
        /// Start_time and End_time are separate ints with no check between them, so an End_time
        /// below Start_time is accepted, such as the default 0 with a start already set.
        /// </summary>
        private int _start_time;

        /// <summary>
        /// 开始时间
        /// </summary>
        public int Start_time
        {
            get { return _start_time; }
            set { _start_time = value; }
        }
        private int _end_time;

        /// <summary>
        /// 结束时间
        /// </summary>
        public int End_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private string _cashier_name;

        /// <summary>
        /// 收银员姓名
        /// </summary>
        public string Cashier_name
        {
            get { return _cashier_name; }
            set { _cashier_name = value; }
        }
        private string _device_id;

        /// <summary>
        /// 设备ID
        /// </summary>
        public string Device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }
        /// <summary>
        /// Only an int, so values other than the 1 and 0 in the comment below are stored without
        /// complaint.
        /// </summary>
        private int _is_hand_over;

        /// <summary>
        /// 1妥投 0未妥投
        /// </summary>
        public int Is_hand_over
        {
            get { return _is_hand_over; }
            set { _is_hand_over = value; }
        }
        private string _body;

        /// <summary>
        /// 交班打印
        /// </summary>
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
    }
}

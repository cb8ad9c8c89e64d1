/*
 * Holds device settings as plain get/set properties: a serial port name and three int switches for
 * auto-start and auto-printing.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class DcbSettingEntity {
		private int _id;
		/// <summary>
		/// Serial_port is a string with no format check and is null when unset.
		/// </summary>
		private string _serial_port;
		/// <summary>
		/// The three switches are ints rather than bools, so any integer can be stored; each
		/// defaults to 0.
		/// </summary>
		private int _auto_start_dcb;
		private int _auto_order_print;
		private int _checkout_order;

		/// <summary>
		/// ID
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 串口
		/// </summary>
		public string Serial_port
		{
			get { return _serial_port; }
			set { _serial_port = value; }
		}

		/// <summary>
		/// 是否启动时启动档口单
		/// </summary>
		public int Auto_start_dcb
		{
			get { return _auto_start_dcb; }
			set { _auto_start_dcb = value; }
		}

		/// <summary>
		/// 订单保存后自动打印点菜单
		/// </summary>
		public int Auto_order_print
		{
			get { return _auto_order_print; }
			set { _auto_order_print = value; }
		}

		/// <summary>
		/// 订单结账后自动打印结账单
		/// </summary>
		public int Checkout_order
		{
			get { return _checkout_order; }
			set { _checkout_order = value; }
		}

	}
}

/*
 * Describes one employee with identity, login and grouping fields as plain get/set properties; no
 * hashing, validation or lookup happens here.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class EmployeeEntity {
		/// <summary>
		/// Id is a string here, while Device_id and Group_id are ints, so employee ids are compared
		/// as text, not as numbers.
		/// </summary>
		private string _id;
		private string _name;
		private string _worker_num;
		/// <summary>
		/// Pwd is stored and returned exactly as assigned; nothing in this class transforms it.
		/// </summary>
		private string _pwd;
		/// <summary>
		/// Is_delete is an int flag defaulting to 0; nothing restricts it to two values.
		/// </summary>
		private int _is_delete;
		private int _device_id;
		private int _group_id;

		/// <summary>
		/// 员工ID
		/// </summary>
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 员工名称
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 编号
		/// </summary>
		public string Worker_num
		{
			get { return _worker_num; }
			set { _worker_num = value; }
		}

		/// <summary>
		/// 密码
		/// </summary>
		public string Pwd
		{
			get { return _pwd; }
			set { _pwd = value; }
		}

		/// <summary>
		/// 是否删除
		/// </summary>
		public int Is_delete
		{
			get { return _is_delete; }
			set { _is_delete = value; }
		}

		/// <summary>
		/// 客户端ID
		/// </summary>
		public int Device_id
		{
			get { return _device_id; }
			set { _device_id = value; }
		}

		/// <summary>
		/// 组ID
		/// </summary>
		public int Group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}

	}
}

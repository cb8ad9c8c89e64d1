using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	/// <summary>
	/// One call attempt under a CallCountEntity row.
	/// </summary>
	public class CallRecordsEntity {
		private int _id;
		private string _vcode;
		private int _c_call_count_id;
		private int _is_answer;
		private int _is_reply;
		private string _talk_time_length;
		private int _created;
		private int _updated;

		/// <summary>
		/// id
		/// </summary>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// 语音验证码
		/// </summary>
		public string Vcode
		{
			get { return _vcode; }
			set { _vcode = value; }
		}

		/// <summary>
		/// 主表id
		/// </summary>
		public int C_call_count_id
		{
			get { return _c_call_count_id; }
			set { _c_call_count_id = value; }
		}

		/// <summary>
		/// 是否接听 1是 2否
		/// </summary>
		public int Is_answer
		{
			// Uses 1 for yes and 2 for no, so 0 means unset, not no.
			get { return _is_answer; }
			set { _is_answer = value; }
		}

		/// <summary>
		/// 是否按键 	1是 2否
		/// </summary>
		public int Is_reply
		{
			get { return _is_reply; }
			set { _is_reply = value; }
		}

		/// <summary>
		/// 对话时长
		/// </summary>
		public string Talk_time_length
		{
			// Kept as a string, so durations cannot be summed without parsing.
			get { return _talk_time_length; }
			set { _talk_time_length = value; }
		}

		/// <summary>
		/// 创建时间
		/// </summary>
		public int Created
		{
			get { return _created; }
			set { _created = value; }
		}

		/// <summary>
		/// 更新时间
		/// </summary>
		public int Updated
		{
			get { return _updated; }
			set { _updated = value; }
		}

	}
}

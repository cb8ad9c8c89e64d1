/*
 * Describes one remark option for a goods item, with its group id and group name stored side by
 * side as plain properties.
 */
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class GoodsRemarkEntity {
		private int _id;
		private int _goods_id;
		private string _name;
		private string _mark;
		private int _group_id;
		/// <summary>
		/// Group_name is stored beside Group_id with no link between them, so changing one does not
		/// change the other.
		/// </summary>
		private string _group_name;
		/// <summary>
		/// Remark_id is a separate int from Id, and both default to 0.
		/// </summary>
		private int _remark_id;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public int Goods_id
		{
			get { return _goods_id; }
			set { _goods_id = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Mark
		{
			get { return _mark; }
			set { _mark = value; }
		}

		public int Group_id
		{
			get { return _group_id; }
			set { _group_id = value; }
		}

		public string Group_name
		{
			get { return _group_name; }
			set { _group_name = value; }
		}

		public int Remark_id
		{
			get { return _remark_id; }
			set { _remark_id = value; }
		}

	}
}

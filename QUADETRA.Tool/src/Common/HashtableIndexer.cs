using System.Collections;

namespace LorveZo.Tool.Common
{
	public class HashtableIndexer
	{
		private Hashtable list = new Hashtable();

		public HashtableIndexer() { }

		public HashtableIndexer(string name, string value)
		{
			list[name] = value;
		}

		public string this[string name]
		{
			get
			{
				object o = list[name];
				if (o != null)
				{
					return o.ToString();
				}
				return "";
			}
			set
			{
				list[name] = value;
			}
		}
	}
}

/*
 * Holds a name fixed at construction and exposes it read-only.
 */
namespace Project
{
	public class NamedObject 
	{
		private string _name;

		public NamedObject(string name)
		{
			_name = name;
		}

		public string Name { get { return _name; } }
	}
}

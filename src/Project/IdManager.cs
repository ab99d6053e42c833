using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Gives each distinct value a stable id, counting from 1; 0 is left for "no id".
	/// </summary>
	public class IdManager<T>
	{
		Dictionary<T, int> _ids = new Dictionary<T, int>();

		public int GetId(T value)
		{
			int id;
			if (!_ids.TryGetValue(value, out id))
			{
				id = _ids.Count + 1;
				_ids.Add(value, id);
			}
			return id;
		}
	}
}

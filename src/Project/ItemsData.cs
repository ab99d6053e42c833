/*
 * AddValue depends on missing ids reading as 0, so a new id starts at its amount; AddOther and
 * RemoveOther fold in another set of counts.
 */
using System.Collections.Generic;

namespace Project
{
	/// <summary>
	/// Counts of items by id; an unknown id counts 0.
	/// </summary>
	public class ItemsData : Dictionary<string, int>
	{
		/// <summary>
		/// This hides the base indexer rather than overriding it, so code holding this as a
		/// Dictionary gets the lookup that throws.
		/// </summary>
		public new int this[string itemId]
		{
			get
			{
				int value;
				return TryGetValue(itemId, out value) ? value : 0;
			}
			set { base[itemId] = value; }
		}

		public void AddValue(string itemId, int amount)
		{
			this[itemId] = this[itemId] + amount;
		}

		public void AddOther(ItemsData other)
		{
			foreach (var pair in other)
			{
				AddValue(pair.Key, pair.Value);
			}
		}

		public void RemoveOther(ItemsData other)
		{
			foreach (var pair in other)
			{
				AddValue(pair.Key, -pair.Value);
			}
		}
	}
}

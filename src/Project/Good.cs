using UnityEngine;

namespace Project
{
	/// <summary>
	/// A virtual good of the store: a pack gives packAmount of the good it is a pack of, a lifetime
	/// good is bought once, and owning a good's unlimitGood makes that good unlimited.
	/// </summary>
	public class Good : ScriptableObject
	{
		[Tooltip("Идентификатор товара")]
		public string itemId;
		[Tooltip("Название")]
		public string title;
		[Tooltip("Цена")]
		public string price;
		[Tooltip("Покупается один раз")]
		public bool lifetime;
		[Tooltip("Набор какого товара")]
		public Good packOf;
		[Tooltip("Количество в наборе")]
		public int packAmount;
		[Tooltip("Товар, делающий этот бесконечным")]
		public Good unlimitGood;

		/// <summary>
		/// The good with this id among the goods in Resources/Goods, or null.
		/// </summary>
		public static Good FindById(string itemId)
		{
			return System.Array.Find(Resources.LoadAll<Good>("Goods"), g => g.itemId == itemId);
		}
	}
}

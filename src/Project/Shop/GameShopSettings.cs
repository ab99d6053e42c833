using UnityEngine;

namespace Project.Shop
{
	/// <summary>
	/// The goods of the full shop, the mini shop and the free offers.
	/// </summary>
	public class GameShopSettings : ScriptableObject
	{
		static GameShopSettings _current = null;

		public static GameShopSettings current
		{
			get
			{
				if (_current == null)
				{
					_current = Resources.Load<GameShopSettings>("Shop/GameShopSettings");
				}
				if (_current == null)
				{
					_current = ScriptableObject.CreateInstance<GameShopSettings>();
				}
				return _current;
			}
		}

		public Good[] shopItems;
		public Good[] miniShopItems;
		public Good[] freeItems;
	}
}

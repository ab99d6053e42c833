namespace Project.Shop
{
	/// <summary>
	/// A good as the shop offers it; the shop centres on a recommended one.
	/// </summary>
	public class ShopItem : Good
	{
		public bool recommended;
	}
}

namespace Project
{
	public interface IBonus
	{
		// Идентификатор бонуса (bnus.some_bonus)
		string Id { get; }

		/// <summary>
		/// Claims the bonus named by Id. It takes no arguments and returns nothing.
		/// </summary>
		void TakeBonus();
	}
}

/*
 * An integer counter changed by amounts, also resettable through IResettable.
 */
namespace Project
{
	public interface ICounter : IResettable
	{
		void Update(int amount);

		int Value { get; }
	}
	
}

/*
 * Gives a BonusState per bonus id, plus a Reset method.
 */
namespace Project
{
	public interface IBonusStateManager
	{
		BonusState GetState(string bonusId);

		void Reset();
	}
}

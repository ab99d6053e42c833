/*
 * Single parameterless action, fired through ExecuteTrigger by whoever holds it.
 */
namespace Project
{
	public interface ITrigger
	{
		void ExecuteTrigger();
	}
}

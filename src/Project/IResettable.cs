/*
 * Single-method contract for objects that can be reset; ICounter extends it.
 */
namespace Project
{
	public interface IResettable
	{
		void Reset();
	}
}

/*
 * A condition whose answer is fixed when it is built. TRUE and FALSE are shared ready-made
 * instances that always answer true and false.
 */
using UnityEngine;

namespace Project.Conditions
{
	public class ConstantCondition : ICondition
	{
		private bool _result;

		public ConstantCondition(bool result)
		{
			_result = result;
		}

		public static ConstantCondition TRUE = new ConstantCondition(true);
		public static ConstantCondition FALSE = new ConstantCondition(false);

		public bool CheckCondition()
		{
			return _result;
		}
	}
}

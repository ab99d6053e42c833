/*
 * Answers whether a counter's current value lies between minValue and maxValue, both ends
 * included. The value is read again on every check, so the answer follows the counter as it
 * changes.
 */
using UnityEngine;
using Project.Events;

namespace Project.Conditions
{
	public class RangeCounterCondition : ICondition
	{
		ICounter _counter;
		int _minValue;
		int _maxValue;

		public RangeCounterCondition(ICounter counter,
		                            int minValue,
		                            int maxValue)
		{
			_counter = counter;
			_maxValue = maxValue;
			_minValue = minValue;
		}

		public bool CheckCondition()
		{
			// With min 2 and max 4, a value of 4 gives true and 5 gives false. If min is greater
			// than max, this is never true.
			return _counter.Value >= _minValue && _counter.Value <= _maxValue;
		}
	}
}

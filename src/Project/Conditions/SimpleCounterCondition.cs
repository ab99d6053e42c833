/*
 * Answers true only while the counter's current value equals checkValue exactly. The value is read
 * on each call, not when the condition is built.
 */
using UnityEngine;
using Project.Events;

namespace Project.Conditions
{
	public class SimpleCounterCondition : ICondition
	{
		ICounter _source;
		int _checkValue;
		
		public SimpleCounterCondition(ICounter counter, int checkValue)
		{
			_source = counter;
			_checkValue = checkValue;
		}
		
		public bool CheckCondition()
		{
			return _source.Value == _checkValue;
		}
	}
}

/*
 * A counter kept in memory that starts at 0. Update adds the amount, so a negative amount
 * subtracts, and Reset sets it back to 0.
 */
using UnityEngine;
using Project.Events;

namespace Project
{
	public class SimpleCounter : ICounter, IResettable
	{
		int _value = 0;
		public SimpleCounter()
		{}
		
		public void Update(int amount)
		{
			_value += amount;
		}
		
		public void Reset()
		{
			_value = 0;
		}
		
		public int Value
		{
			get
			{
				return _value;
			}
		}
	}
}

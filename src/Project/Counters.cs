/*
 * Holds integer counters in one dictionary keyed by int id, with names turned into ids by _ids.
 * GetCounter wraps an id in an InternalCounter that reads and writes this shared dictionary. A
 * counter therefore has no storage of its own and sees any reset of the whole set.
 */
using System.Collections.Generic;
using UnityEngine;
using Project.Events;

namespace Project
{
	public class Counters : ICountersProvider, IResettable
	{
		UnityEngine.IdManager<string> _ids = new IdManager<string>();
		Dictionary<int, int> _values = new Dictionary<int, int>();
		
		public Counters()
		{}
		
		public void Update(int counterId, int amount)
		{
			var value = this[counterId];
			value += amount;
			this[counterId] = value;
		}
		
		public void Reset(int counterId)
		{
			this[counterId] = 0;
		}
		
		/// <summary>
		/// An id that was never written reads as 0. For example, Update(3, 2) on a new id leaves 2.
		/// </summary>
		public int this[int counterId]
		{
			get
			{
				int value;
				if (_values.TryGetValue(counterId, out value))
				{
					return value;
				}
				return 0;
			}
			set
			{
				_values[counterId] = value;
			}
		}
		
		/// <summary>
		/// Clears the values only. The name-to-id mapping in _ids is left untouched.
		/// </summary>
		public void Reset()
		{
			_values.Clear();
		}
		
		public ICounter GetCounter(string name)
		{
			return new InternalCounter(this, _ids.GetId(name));
		}
		
		class InternalCounter : ICounter, IResettable
		{
			private Counters _counters;
			private int _id;
			
			public InternalCounter(Counters counters, int id)
			{
				_counters = counters;
				_id = id;
			}
			
			public void Update(int amount)
			{
				_counters.Update(_id, amount);
			}
			
			public void Reset()
			{
				_counters.Reset(_id);
			}
			
			public int Value
			{
				get
				{
					return _counters[_id];
				}
			}
		}
	}
}

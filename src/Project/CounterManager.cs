/*
 * Hands out one SimpleCounter per name, creating it on the first request and returning the same
 * instance afterwards. ClearCounters drops them all. Later requests then get fresh counters at
 * zero, while instances already handed out keep their values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Project.Events;

namespace Project
{
	public class CounterManager : ICountersProvider
	{
		Dictionary<string, ICounter> _counters = new Dictionary<string, ICounter>();
		
		public CounterManager()
		{}
		
		public ICounter GetCounter(string name)
		{
			ICounter counter;
			if (!_counters.TryGetValue(name, out counter))
			{
				counter = new SimpleCounter();
				_counters.Add(name, counter);
			}
			return counter;
		}

		public void ClearCounters()
		{
			_counters.Clear();
		}
		
		public string[] GetNames()
		{
			// Returns a copy, so changing the array does not affect the counters.
			var names = new string[_counters.Keys.Count];
			_counters.Keys.CopyTo(names, 0);
			return names;
		}
	}
}

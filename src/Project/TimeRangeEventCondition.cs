using Project.Events;

namespace Project
{
	/// <summary>
	/// Ring buffer of (time, running total) records. The condition holds when the amount added
	/// within the last durationInSeconds reaches targetAmount.
	/// </summary>
	public class TimeRangeEventCondition : ICondition, IResettable,IEventTrigger
	{
		int _counter = 0;

		private struct EventRecord
		{
			public float time;
			public int counterValue;
		}
		
		private float _durationInSeconds;//seconds
		private EventRecord[] _records;
		int _headRecordPointer;
		int _tailRecordPointer;
		int _recordsCount;
		int _targetAmount;
		
		public TimeRangeEventCondition (int durationInSeconds, int targetAmount)
		{
			_targetAmount=targetAmount;
			_durationInSeconds = durationInSeconds;
			// Capacity assumes at most 60 events per second. For example, 5 seconds gives 300
			// slots. Once the buffer is full, the oldest record is dropped.
			_recordsCount = durationInSeconds * 60;
			_records = new EventRecord[_recordsCount];
			Reset ();
		}
		
		bool ICondition.CheckCondition ()
		{
			// The head total minus the tail total is the sum inside the window. For example,
			// totals of 12 and 7 meet a target of 5.
			return (_records[_headRecordPointer].counterValue-_records[_tailRecordPointer].counterValue)>=_targetAmount;
		}
		
		void movePointer (ref int p)
		{
			p++;
			if (p >= _recordsCount) {
				p = 0;
			}
		}
		
		void updateHeadRecord (float time,int value)
		{
			_records [_headRecordPointer].time = time;
			_records [_headRecordPointer].counterValue = value;
		}
		
		public void ExecuteEventTrigger (int eventId,float time,int amount)
		{
			float dt = time - _durationInSeconds;
			// удаляем из очереди просроченные записи
			// The tail stays on the last expired record, whose total is the baseline for the events
			// after it.
			while (_tailRecordPointer != _headRecordPointer && _records [(_tailRecordPointer + 1) % _recordsCount].time < dt) {
				movePointer (ref _tailRecordPointer);
			}
			// The head moves before it is written, so the tail record stays the baseline. If the
			// head catches up with the tail, the buffer is full.
			movePointer (ref _headRecordPointer);
			// если указатели оказались рядом, тогда нужно подвинуть один из них
			if (_headRecordPointer == _tailRecordPointer) {
				movePointer (ref _tailRecordPointer);
			}
			_counter+=amount;
			updateHeadRecord (time, _counter);
		}

		public void Reset()
		{
			// Collapsing both pointers onto one slot empties the window.
			_counter = 0;
			_headRecordPointer = 0;
			_tailRecordPointer = 0;
			// The baseline slot starts again from a total of zero.
			updateHeadRecord (0, _counter);
		}
	}
}

using Project.Events;

namespace Project
{
	/// <summary>
	/// Keeps the sum of amounts from events within the last durationInSeconds in a ring buffer.
	/// After each event, it writes that sum to the counter.
	/// </summary>
	public class CountEventInTimeTrigger : IResettable, IEventTrigger
	{
		ICounter _counter;
		int _amount;
		float _durationInSeconds;//seconds //+\- 1 frame
		
		private struct EventRecord
		{
			public float time;
			public int counterValue;
		}
		
		EventRecord[] _records;
		int _headRecordPointer;
		int _tailRecordPointer;
		int _recordsCount;
		
		public CountEventInTimeTrigger (ICounter counter, int durationInSeconds)
		{
			_counter = counter;
			_durationInSeconds = durationInSeconds;
			// Assumes at most 60 events per second. For example, 10 seconds gives 600 slots. On
			// overflow, the oldest record is dropped.
			_recordsCount = durationInSeconds * 60;
			_records = new EventRecord[_recordsCount];
			Reset ();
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
		
		public void ExecuteEventTrigger (int eventId, float time,int amount)
		{
			float dt = time - _durationInSeconds;
			// удаляем из очереди просроченные записи
			// The tail stays on the last expired record, whose total is the baseline for the events
			// after it.
			while (_tailRecordPointer != _headRecordPointer && _records [(_tailRecordPointer + 1) % _recordsCount].time < dt) {
				movePointer (ref _tailRecordPointer);
			}
			// The head moves before it is written, so the tail record remains the baseline that
			// gets subtracted.
			movePointer (ref _headRecordPointer);
			// если указатели оказались рядом, тогда нужно подвинуть один из них
			if (_headRecordPointer == _tailRecordPointer) {
				movePointer (ref _tailRecordPointer);
			}
			_amount+=amount;
			updateHeadRecord (time, _amount);
			// The counter is reset before the update, so it receives only the window sum. For
			// example, head total 20 and tail total 14 give 6.
			_counter.Reset ();
			_counter.Update(_records[_headRecordPointer].counterValue - _records[_tailRecordPointer].counterValue);
		}

		//IResettable impl
		public void Reset()
		{
			_amount = 0;
			_counter.Reset();
			
			_headRecordPointer = 0;
			_tailRecordPointer = 0;
			// The baseline slot starts again from a total of zero.
			updateHeadRecord (0, _amount);
		}
	}
}

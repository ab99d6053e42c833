namespace Project
{
	/// <summary>
	/// Round clock: it starts stopped, runs while started, and with a limit stops itself once the
	/// limit is reached, when the time left is exactly 0.
	/// </summary>
	public class MGTime
	{
		float _value;
		float _limit;
		float _deltaTime;
		bool _stopped = true;

		public MGTime Reset()
		{
			_value = 0;
			_deltaTime = 0;
			_stopped = true;
			return this;
		}

		public void SetLimit(float limit)
		{
			_limit = limit;
		}

		/// <summary>
		/// Extends the limit, so a clock that ran out has time left again.
		/// </summary>
		public void AddLimit(float value)
		{
			_limit += value;
		}

		public void Start()
		{
			_stopped = false;
		}

		public void Stop()
		{
			_stopped = true;
		}

		public void Update(float deltaTime)
		{
			if (_stopped)
			{
				_deltaTime = 0;
				return;
			}
			_deltaTime = deltaTime;
			_value += deltaTime;
			if (_limit > 0 && _value >= _limit)
			{
				_deltaTime -= _value - _limit;
				_value = _limit;
				_stopped = true;
			}
		}

		/// <summary> Time run so far. </summary>
		public float Value
		{
			get { return _value; }
		}

		/// <summary> Time left before the limit (never below 0). </summary>
		public float TimerValue
		{
			get { return _value >= _limit ? 0f : _limit - _value; }
		}

		public float DeltaTime
		{
			get { return _deltaTime; }
		}

		public bool Stopped
		{
			get { return _stopped; }
		}

		public bool IsOver
		{
			get { return _limit > 0 && _value >= _limit; }
		}
	}
}

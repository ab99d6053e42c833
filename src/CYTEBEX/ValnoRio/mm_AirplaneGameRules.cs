/*
 * Runs the airplane game on top of mm_basicGameRules. While the game is playing, each gameplay
 * tick eases the speed toward a difficulty-scaled maximum and advances a scroll position. It
 * spawns an obstacle every 6 to 8 seconds, and an apple or apple set each time the position moves
 * distanceBetweenApples further, then scrolls the layers. Spawned objects read CurrentSpeed and
 * screenWidth every frame to move left, and obstacles call Decelerate on a hit. initialize resets
 * the timers, position, speed and the shared mm_AppleCounters.
 */
using System;
using System.Collections;
using TouchScript;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
	public class mm_AirplaneGameRules : mm_basicGameRules 
	{
		[Header("Объекты")]
		[SerializeField] private GameObject appleObject = null;
		[SerializeField] private GameObject[] appleSets = null;
		[SerializeField] private GameObject obstacleObject = null;
		
		/// <summary>
		/// Also the factor that turns CurrentSpeed into units per second for moving objects.
		/// </summary>
		public int screenWidth = 1136;
		
		[SerializeField] private float minSpeed;

		private float _obstacleTimer = 0f;
		private float _setsTimer = 0f;

        private float _dir = 0f;
        private int _dirCounter = 0;

		private float _currentAppleLevel = 0f;
		
		[SerializeField] private float distanceBetweenApples = 0.1f;
		private float _lastSpawnPos = 0f;
		private int _skipCount = 0;
		
		[Header("Скорость")]
		[SerializeField] private float maxSpeed = 0.5f;
		
		[SerializeField] private float accelerationTime = 2f;
		
		private float _currentPos = 0f;
		private float _currentSpeed = 0f;
		private float _currentAcceleration = 0f;
		
		public float CurrentSpeed { get { return _currentSpeed; } }
		
		public override void Awake()
		{
			base.Awake();
		}
		
		public override void Start()
		{
			base.Start();
			
			StartCoroutine(planeHider());
		}

	    private IEnumerator planeHider()
	    {
            while (TouchManager.Instance.NumberOfTouches <= 0)
            {
                yield return 0;
            }

	        yield return null;
	    }
		
		public override void initialize()
		{
			base.initialize();
		
			_obstacleTimer = 0;
			_setsTimer = 0;
			_currentPos = 0;
			_lastSpawnPos = 0;
			_currentSpeed = 0;

		    mm_AppleCounters.Reset();
		}

		public override void gameplay()
		{
			if (Project.Gameplay.IsPlaying)
			{			
				gameTimer += Time.deltaTime;
		   	
				UpdateSpeed();
				
				SpawnObstacle();
				SpawnObject();
				
				mm_scrollableLayer.UpdateLayers(-_currentPos);
			}
		}
		
		private void UpdateSpeed()
		{
			// The SmoothDamp max speed of 1 caps how fast the speed itself may change, so after
			// Accelerate or Decelerate it eases back toward the target.
			_currentSpeed = Mathf.SmoothDamp(
				_currentSpeed, 
				maxSpeed * DifficultyParams.speedKoef, 
				ref _currentAcceleration, 
				accelerationTime, 
				1f, 
				Time.deltaTime);
		
			_currentPos += (_currentSpeed * Time.deltaTime);
		}
	
		public void SpawnObstacle()
		{
			_obstacleTimer -= Time.deltaTime;

			if (_obstacleTimer <= 0f)
			{
				Instantiate(
					obstacleObject,
					new Vector3(screenWidth, 0f, 0f),
					Quaternion.identity);
					
				_obstacleTimer = UnityEngine.Random.Range(6f, 8f);
			}
		}

		public void SpawnObject()
		{
			_setsTimer += Time.deltaTime;

            if (_dirCounter >= 5)
            {
                // Range(0, 3) yields 0, 1 or 2, so the step is -10, 0 or +10 times
                // distanceBetweenApples; with the default 0.1 that is -1, 0 or +1 level.
                _dir = 10 * distanceBetweenApples * (UnityEngine.Random.Range(0, 3) - 1);
                _dirCounter = 0;
            }

			if (_currentPos - _lastSpawnPos > distanceBetweenApples)
			{
				_lastSpawnPos = _currentPos;

				// With n skips pending, the first n-1 due spawns only pick a random level from -5
				// to 5. On the nth the count reaches zero, and the spawn below runs at that new
				// level.
				if (_skipCount > 0)
				{
					_currentAppleLevel = UnityEngine.Random.Range(-5, 6);
					_skipCount--;
				}

				if (_skipCount == 0)
				{	
					// A due slot that comes more than five seconds after the last set places a
					// random set at a random height instead of a single apple.
					if (_setsTimer > 5)
					{
						_setsTimer = 0;
						
                        Instantiate(
							appleSets[ UnityEngine.Random.Range(0, appleSets.Length) ],
							new Vector3(screenWidth, UnityEngine.Random.Range(-100, 100), 0f),
							Quaternion.identity);
					}
					else
					{
                        _dirCounter++;

                            _currentAppleLevel += _dir;

                            // Clamping and reversing the step keeps the apple trail bouncing
                            // within -5..5.
                            if (_currentAppleLevel < -5)
                            {
                                _currentAppleLevel = -5;

                                if (_dir < 0) _dir = -_dir;
                            }

                            if (_currentAppleLevel > 5)
                            {
                                _currentAppleLevel = 5;

                                if (_dir > 0) _dir = -_dir;
                            }

                        mm_AppleCounters.appleCounterClock++;
                        mm_AppleCounters.appleCounterGold++;

							gameTimer = 0;
							
							// Each level is 55 units high, so -5..5 spans -275 to 275.
							Instantiate(
								appleObject,
								new Vector3(screenWidth, _currentAppleLevel * 55, 0f),
								Quaternion.identity);
					}
				}
			}
		}
		
		public void SkipAmount(int count)
		{
			if (count > 0)
			{
				_skipCount += count;
			}
		}
		
		public void Accelerate()
		{
			_currentSpeed = maxSpeed * DifficultyParams.speedKoef;
		}
		
		public void Decelerate()
		{
			_currentSpeed = minSpeed;
		}
	}
}

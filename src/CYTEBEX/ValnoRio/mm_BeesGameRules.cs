/*
 * Runs the bee-tapping round. Each frame, gameplay advances the timers and derives a difficulty
 * from 0 to 1 over maxDifficultyTime seconds. It spawns a bee when the action timer runs out or no
 * bee is alive. spawnBee recounts the live bees, bumps the special-bee counters and takes a bee
 * from newBee. It then gives that bee a random spline and a duration eased from easy to hard.
 * newBee prefers a time bee, then a boom bee, then a gold bee, then a plain bee. Dying bees
 * decrement aliveBees and call BoomBeeKilled.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace CYTEBEX.ValnoRio {
	public class mm_BeesGameRules : mm_basicGameRules {

		// Inspector assigned variables:
		[SerializeField] private GameObject[] bees;
		[SerializeField] private GameObject goldBee;
		[SerializeField] private GameObject timeBee;
		[SerializeField] private GameObject boomBee;

		public int aliveBees;
		public int boomBeesSpawn;
		public int beesNeedToBeKilledForTimeBee = 13;

		public float easySplineDuration = 10.5f;
		public float hardSplineDuration = 7f;
		public float easyBeeSpawnRate = 2f;
		public float hardBeeSpawnRate = 1f;
		public float maxDifficultyTime = 20f;

		private readonly int _goldBeeSpawnCount = 35;
		private readonly int _timeBeeSpawnCount = 25;


		private float _difficulty;
		private int _beeLayerCounter;
		private int _goldBeeSpawnCounter;
		private int _timeBeeSpawnCounter;
		private int _beesKilledForTimeBee;


		public override float timeMax { get { return 60.0f; } }

		public override void Awake()
		{
			base.Awake();
		}

		public override void Start()
		{
			if (Project.Gameplay.Context == null)
				Project.Gameplay.Init(new Project.Examples.TestContext());
			base.Start();
		}

		public override void gameplay ()
		{
			actionTimer -= Time.deltaTime;
			gameTimer += Time.deltaTime;
			// Example: with gameTimer at 10 and maxDifficultyTime at 20, difficulty is 0.5, so the
			// spawn interval is 1.5 s and the spline duration is 8.75 s.
			_difficulty = Mathf.Clamp(gameTimer / maxDifficultyTime, 0.0f, 1.0f);

			// With no live bees the timer is zeroed, so a bee spawns on this same frame.
			if (aliveBees == 0) actionTimer = 0;
			if (actionTimer <= 0) {
				actionTimer = Mathf.Lerp (easyBeeSpawnRate, hardBeeSpawnRate, _difficulty);
				spawnBee();
			}
		}

		public GameObject newBee() {

			if (_timeBeeSpawnCounter >= _timeBeeSpawnCount || _beesKilledForTimeBee >= beesNeedToBeKilledForTimeBee) {
				_timeBeeSpawnCounter = 0;
				_beesKilledForTimeBee = 0;

				// Every bee here is instantiated at y 9999, then handed a spline by spawnBee.
				var temp = Instantiate(timeBee, Vector3.up*9999, Quaternion.identity);
				var effect = HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, temp.transform.GetChild(0).transform, new Vector3(-8, -138, -10), 130f);
				effect.SetSortingLayer("ActiveObjects");
				return temp;
			}else if(aliveBees > 8 && boomBeesSpawn < 1)
			{
				// A boom bee appears only while more than 8 bees are alive and none is counted
				// yet; BoomBeeKilled or the bee's OnDestroy frees the slot.
				boomBeesSpawn++;
				return Instantiate(boomBee, Vector3.up*9999, Quaternion.identity);
			}
			else if (_goldBeeSpawnCounter > _goldBeeSpawnCount) {
				_goldBeeSpawnCounter = 0;
				GameObject temp = Instantiate(goldBee, Vector3.up * 9999, Quaternion.identity);
				var effect = HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, temp.transform, new Vector3(0, -25, -10), 130f);
				effect.SetSortingLayer("ActiveObjects");
				return temp;
			} else {
				mm_ran ran = base.GetComponent<mm_ran>();
				// The cap passed to getRandomRange grows with difficulty, from 0 at the start to
				// totalValue at full difficulty; the result indexes bees.
				int index = ran.getRandomRange(Mathf.CeilToInt(Mathf.Lerp(0, ran.totalValue, _difficulty)));
				return Instantiate(bees[index], Vector3.up*9999, Quaternion.identity);
			}
		}

		public void spawnBee() {
			mm_beeTapper[] aliveTappers = FindObjectsOfType<mm_beeTapper>();
			// The count is taken before the new bee exists, so the boom-bee check in newBee uses a
			// fresh count.
			aliveBees = aliveTappers.Length;
			_goldBeeSpawnCounter++;
			_timeBeeSpawnCounter++;
			mm_Splines spl = mm_Splines.inst;
			int splineIndex = UnityEngine.Random.Range(0, spl.splines.Length);
			GameObject bee = newBee();
			bee.GetComponent<SplineWalker>().spline = spl.splines[splineIndex];

			bee.GetComponent<SplineWalker>().duration = Mathf.Lerp(easySplineDuration, hardSplineDuration, _difficulty);
			foreach (SpriteRenderer rend in bee.GetComponentsInChildren<SpriteRenderer>())
			{
				// Each spawn draws its sprites 11 sorting steps above the previous bee's, keeping
				// newer bees on top.
				rend.sortingOrder += _beeLayerCounter*11;
			}
			_beeLayerCounter++;
		}

		public override void initialize()
		{
			aliveBees = 0;
			_goldBeeSpawnCounter = 0;
			_timeBeeSpawnCounter = 0;
			_beesKilledForTimeBee = 0;
		}

		public void BoomBeeKilled()
		{
			boomBeesSpawn--;
			if (boomBeesSpawn < 0) boomBeesSpawn = 0;
		}
	}}

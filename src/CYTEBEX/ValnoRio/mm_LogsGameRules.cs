/*
 * Rules for the log game on top of mm_basicGameRules. Start creates a test gameplay context if
 * none exists, before the base start runs. While unpaused, gameplay spawns one log each time
 * actionTimer passes timeBetweenSpawnLog, as long as fewer than maxLogsOnScene logs exist. The
 * public fire and bear fields hold state that every mm_Log reads and writes.
 */
using System;
using UnityEngine;
using Games.ZenvotoBerries.Core;

namespace CYTEBEX.ValnoRio
{
	public class mm_LogsGameRules : mm_basicGameRules
	{
		[SerializeField]
		private float timeBetweenSpawnLog = 1f;
		
		[SerializeField]
		private int maxLogsOnScene = 15;
		
		[SerializeField]
        private GameObject[] logs;

        [SerializeField]
        private GameObject fireSprite;

        public Animator fireAnimator;

		
		
		public int logsOnScene;
		
        public float fireLogs;

        public float bearLogs;

        [HideInInspector]
        public int fireState = 1;

        [HideInInspector]
        public int previousFireState = 1;

        public GSP_Timer fireTimer;

        TextMesh fireCounter;
        TextMesh bearCounter;

        int timeLogCounter = 0;
        int goldLogCounter = 0;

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


        void SpawnLog()
        {
            timeLogCounter++;
            goldLogCounter++;
            // Every spawn advances both counters. A time log comes on every 25th spawn, and a gold
            // log when its counter reaches 30, since that counter resets only when gold is chosen.
            // All other logs are good or bad with equal odds.
            GameObject go = Instantiate(logs[UnityEngine.Random.Range(0, logs.Length)], new Vector3(0, 150, 500), Quaternion.identity);

            if (timeLogCounter >= 25)
            {
                go.GetComponent<mm_Log>().InitializeLog(mm_Log.TLogType.time);
                timeLogCounter = 0;
            }
            else if (goldLogCounter >= 30)
            {
                go.GetComponent<mm_Log>().InitializeLog(mm_Log.TLogType.gold);
                goldLogCounter = 0;
            }
            else
            {
                int type = UnityEngine.Random.Range(0, 2);
                go.GetComponent<mm_Log>().InitializeLog((mm_Log.TLogType)type);
            }
        }
		
		public override void initialize()
		{
			base.initialize();

			logsOnScene = 0;

            fireLogs = 1;
            bearLogs = 0;

            // Needs scene objects named FireLogsCounter and BearLogsCounter, each with a TextMesh.
            fireCounter = GameObject.Find("FireLogsCounter").GetComponent<TextMesh>();
            bearCounter = GameObject.Find("BearLogsCounter").GetComponent<TextMesh>();
		}
		
		public override void gameplay()
		{
			if (!Project.Gameplay.Paused)
			{
				actionTimer += Time.deltaTime;
				
                if (actionTimer > timeBetweenSpawnLog && logsOnScene < maxLogsOnScene)
				{
					actionTimer = 0;
					SpawnLog();
				}
			}
		}
	}

}

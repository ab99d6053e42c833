/*
 * A falling log in the log game. Start gives it a random scale and a downward impulse, registers
 * it in mm_LogsGameRules.logsOnScene and hooks touch events. The touch handlers build a swipe
 * vector for good and bad logs. Once that vector reaches magnitude 10, Update flings the log.
 * Leaving the ±600 box ends the log through DestroyAction, where the sign of swipe.x picks the
 * side. Gold and time logs are collected by a recognized tap instead. Every log also runs the
 * fire-state machine kept on the rules object.
 */
using System;
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using Games.ZenvotoBerries.Core;

namespace CYTEBEX.ValnoRio
{
	public class mm_Log : mm_basicTapObject
	{
        public enum TLogType : int
		{
            good,
            bad,
            time,
            gold
		}
		
		public GameObject[] logObjects;
		
        public TLogType logType;
		public int reward;
        public int timeModifier;
       
		private mm_LogsGameRules game;
		
		private FlickGesture flick;
		
        public Vector2 swipe = Vector2.zero;
        private Vector2 savedVel = Vector2.zero;
        public bool alterDirection;
        public Vector2 curPos;
        public bool flyAway = false;
        public Vector2 fallDirection;
        public float fallSpeed;
        float fallAngle = 40.0f;
        
        private bool tapped; 
        
		void Start()
		{
            // Rotating (0, -1) by an angle in -40..40 degrees gives a unit direction, which
            // fallSpeed scales into the impulse.
            fallDirection = Quaternion.Euler(0,0,UnityEngine.Random.Range(-fallAngle, fallAngle)) * new Vector2(0, -1);

            transform.localScale = Vector3.one * (UnityEngine.Random.Range(70f, 100f) / 100f);          
            flyAway = false;
            rigidbody2D.AddForce(fallDirection * fallSpeed, ForceMode2D.Impulse);
            
            game = (mm_LogsGameRules)mm_LogsGameRules.inst;
            game.logsOnScene++;
            
            GetComponent<MetaGesture>().TouchBegan += HandleTouchBegan;
            GetComponent<MetaGesture>().TouchMoved += HandleTouchMoved;
            GetComponent<MetaGesture>().TouchEnded += HandleTouchEnded;
            GetComponent<MetaGesture>().TouchCancelled += HandleTouchEnded;
		}


        private void HandleTouchEnded(object sender, MetaGestureEventArgs e)
        {
            if (!Project.Gameplay.Paused)
            {
                if (TouchManager.Instance.NumberOfTouches == 1 && logType != TLogType.gold && logType != TLogType.time)
                {
                    if (!flyAway)
                    {
                        if (tapped)
                        {
                            tapped = false;
                            
                            // On release of a log not yet flung, a swipe under 20 is cleared, so
                            // it can no longer start a fling or decide the scoring side.
                            if (swipe.magnitude < 20)
                            {
                                swipe = Vector3.zero;
                            }                                 
                        }                        
                    }
                }
            }
        }

        private void HandleTouchMoved(object sender, MetaGestureEventArgs e)
        {
            if (!Project.Gameplay.Paused)
            {
                if (TouchManager.Instance.NumberOfTouches == 1 && logType != TLogType.gold && logType != TLogType.time)
                {
                    // Screen movement is scaled by 3.5% of screen width: on a 1000-pixel-wide
                    // screen a 1-pixel move adds 35, already past the fling threshold of 10.
                    swipe += (e.Touch.Position - e.Touch.PreviousPosition) * (Screen.width * 0.035f);
                }
            }
        }

        private void HandleTouchBegan(object sender, MetaGestureEventArgs e)
        {
            if (!Project.Gameplay.Paused)
            {
                // The tapped flag keeps a second finger from restarting the swipe already in
                // progress.
                if (TouchManager.Instance.NumberOfTouches >= 1 && !tapped)
                {
                    tapped = true;

                    // Gold and time logs keep their swipe as it is, because tapAction handles
                    // them.
                    if (logType != TLogType.gold && logType != TLogType.time)
                    {
                        swipe = Vector2.zero;
                    }

                    IdleCounter.Instance.OnTap();
                }
            }
        }
		
		void HandleStateChanged(object sender, GestureStateChangeEventArgs e)
		{
			if (e.State == TouchScript.Gestures.Gesture.GestureState.Recognized)
			{          
				tapAction();        
			}		
		}
		
		/// <summary>
		/// The rules call this right after Instantiate, before this object's Start. It sets the
		/// reward and time change for each type. It shows only the child at the type's index, so
		/// logObjects must follow the enum order.
		/// </summary>
		public void InitializeLog(TLogType flogType)
		{
			logType = flogType;
			
			switch (logType)
			{
                case TLogType.good:
					reward = 10;
                    timeModifier = 0;
					break;
				case TLogType.bad:
					reward = 10;
					timeModifier = -5;
					break;
                case TLogType.gold:
					reward = 50;
					timeModifier = 0;

					HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3(0, 0, 1), 150).SetSortingLayer(GetComponentInChildren<SpriteRenderer>().renderer.sortingLayerName);
					break;
				case TLogType.time:
					reward = 0;
					timeModifier = 5;

					HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, transform, new Vector3(0, 0, 1), 150).SetSortingLayer(GetComponentInChildren<SpriteRenderer>().renderer.sortingLayerName);
					break;
			}
			
			for (int i=0; i<logObjects.Length; i++)
			{
				logObjects[i].SetActive(i == (int)logType);
			}
		}

		/// <summary>
		/// Only gold and time logs respond here, and they are scored as the good side.
		/// </summary>
		public override void tapAction()
		{
			if (!Project.Gameplay.Paused)
			{
				IdleCounter.Instance.OnTap();

                if (logType == TLogType.time || logType == TLogType.gold)
				{
                    ZenvotoNewAnimator.Instance.PlayFunnyAnim();
					DestroyAction(true);
				}				
			}
		}
		
		/// <summary>
		/// fgoodSide is true for a rightward exit. Good logs score when sent right and bad logs
		/// when sent left, and time and gold pay out only on the good side. In every case the log
		/// leaves the count and is destroyed.
		/// </summary>
		void DestroyAction(bool fgoodSide)
		{
			switch (logType)
            {
                case TLogType.bad:

                    if (!fgoodSide)
                    {
                        LogGameSounds.Instance.PlayTapWoodSound();
                        mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up * 250);

                        // A bad log sent the right way raises the fire one step; at state 5 it
                        // stays at 5.
                        if (game.fireState != 5)
                        {
                            game.fireState++;

                            if (game.fireState > 5)
                                game.fireState = 1;
                        }
                    }
                    else
                    {
                        ZenvotoNewAnimator.Instance.PlaySadAnim();
                        LogGameSounds.Instance.PlayTapRottenSound();
                    }
                    break;
                case TLogType.good:

                    if (fgoodSide)
                    {
                        LogGameSounds.Instance.PlayTapWoodSound();
                        mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up * 250);

                        game.bearLogs++;


                        // Every sixth good log (6, 12, ...) gives a 50-point bonus, and
                        // mm_LogsBear shows bearLogs % 6 logs in the bear's hands.
                        if (game.bearLogs % 6 == 0)
                        {
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            game.applyScoreChange(50, Vector3.zero);
                        }
                    }
                    else
                    {
                        LogGameSounds.Instance.PlayTapRottenSound();
                        ZenvotoNewAnimator.Instance.PlaySadAnim();
                    }


					break;
                case TLogType.time:
                    if (fgoodSide)
                    {
                        mm_basicGameRules.inst.applyTimeChange(timeModifier, new Vector3(-350, 250, 0));
                        HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, transform.parent, transform.position, 100).Destroy(1.5f);
                        LogGameSounds.Instance.PlayTimeSound();
                    }
					break;
                case TLogType.gold:
                    if (fgoodSide)
                    {
                        mm_basicGameRules.inst.applyScoreChange(reward, Vector3.up * 250);
                        HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, transform.parent, transform.position, 100).Destroy(1.5f);
                        LogGameSounds.Instance.PlayGoldSound();
                    }
					break;
			}
			
			
			// Must stay paired with the increment in Start, or the rules' cap on logs on screen
			// counts wrongly.
			game.logsOnScene--;
			
			Destroy(gameObject);
			enabled = false;
		}


        void Update()
        {
            if (!Project.Gameplay.Paused)
            {
                // Every live log checks the shared state, but the first to see a change copies it
                // to previousFireState, so ChangeFireState runs once per change; while no log
                // exists, a change waits.
                if (game.previousFireState != game.fireState)
                {
                    ChangeFireState(game.fireState);

                    game.previousFireState = game.fireState;
                }
				
				if (game.fireTimer != null)
				{
                    // When the timer expires the fire drops one step, never below 1, and that
                    // change starts the next timer. Unfed, a fire at 5 falls to 1 in 2 + 2 + 4 + 4
                    // = 12 seconds.
                    if (game.fireTimer.IfReady())
                    {
                        game.fireState--;

                        if (game.fireState < 1) game.fireState = 1;

                        game.fireTimer = null;
                    }
				}

                // A pause makes the body kinematic and saves its velocity; on resume the body is
                // made dynamic again and the saved velocity is reapplied as an impulse.
                if (rigidbody2D.isKinematic) rigidbody2D.isKinematic = false;


                if (savedVel != Vector2.zero)
                {
                    rigidbody2D.AddForce(savedVel, ForceMode2D.Impulse);
                    savedVel = Vector2.zero;
                }

                if (swipe.magnitude >= 10 && !flyAway)
                {
                    flyAway = true;

                    gameObject.layer = LayerMask.NameToLayer("flyAwayLayer");

                    // The force is swipe times delta time times 3600; a swipe of 35 at 1/60 s
                    // gives 2100.
                    rigidbody2D.AddForce(swipe * Project.Gameplay.Context.Time.DeltaTime * 3600);
                }

                // Pulls an unflung log toward curPos with a force proportional to the distance.
                if (alterDirection && !flyAway)
                {
                    Vector2 direction = curPos - new Vector2(transform.position.x, transform.position.y);
                    rigidbody2D.AddForce(direction * Project.Gameplay.Context.Time.DeltaTime * 3600);
                }


                // A log that falls out without a swipe has swipe.x of 0 and counts as the bad
                // side, so an unswiped bad log scores and an unswiped good log does not.
                if (transform.position.x < -600 || transform.position.x > 600 || transform.position.y < -600 || transform.position.y > 600)
                {
                    DestroyAction(swipe.x > 0);                    
                }
            }
            else
            {
                if (savedVel == Vector2.zero)
                {
                    savedVel = rigidbody2D.velocity;
                }

                if (!rigidbody2D.isKinematic) rigidbody2D.isKinematic = true;
            }
        }



        /// <summary>
        /// Each state sets its fire animation trigger, and states 2 to 5 also start the decay
        /// timer: 4 s for 2 and 3, 2 s for 4 and 5.
        /// </summary>
        void ChangeFireState(int state)
        {
            switch (state)
            {
                case 1:
                    ZenvotoNewAnimator.Instance.PlaySadAnim();
                    game.fireAnimator.SetTrigger("state_01");
                    break;
                case 2:
                    game.fireTimer = new GSP_Timer().Wait(4);
                    game.fireAnimator.SetTrigger("state_02");
                    break;
                case 3:
                    game.fireTimer = new GSP_Timer().Wait(4);
                    game.fireAnimator.SetTrigger("state_03");
                    break;
                case 4:
                    game.fireTimer = new GSP_Timer().Wait(2);
                    game.fireAnimator.SetTrigger("state_04");
                    break;
                case 5:
                    ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                    game.fireTimer = new GSP_Timer().Wait(2);
                    game.fireAnimator.SetTrigger("state_05");
                    break;
                         
            }
        }



	}
}

/*
 * Collectible spawned by mm_AirplaneGameRules. Start counts it in the shared mm_AppleCounters and
 * may turn a good apple into a time or gold apple, or reroll it to good or bomb. SetupApple then
 * picks its sprite, reward, relative scroll speed and glow. Each unpaused frame it scrolls left,
 * and gold and time apples bob on a sine of game time. A touched apple fades and grows, and any
 * apple is destroyed past x -800. Touching the penguin applies the type's effect once, then
 * destroys the apple a second later.
 */
using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{

	public class mm_Apple : MonoBehaviour
	{
		public enum TApple : int {good, bomb, gold, time}
		
		public Sprite good;
		public Sprite bomb;
		public Sprite gold;
		public Sprite time;
		public TApple appleType;
		public int reward;
		
		public float scrollSpeed;
		
		private bool touched;
		private float scaler = 1f;
		private Vector3 initialScale;

        public AudioSource Audio;
		
		private SpriteRenderer spr;
	
		private mm_AirplaneGameRules _rules;
		
		private void Start()
		{
			_rules = (mm_AirplaneGameRules)mm_AirplaneGameRules.inst;
			
			spr = GetComponent<SpriteRenderer>();
			initialScale = transform.localScale;

            mm_AppleCounters.apple++;

			if (appleType == TApple.good)
			{
				// The order sets priority, so the clock check wins when both counters are due. The
				// rules raise both counters once per single apple spawned, so a time apple appears
				// after 65 of them.
				if (mm_AppleCounters.appleCounterClock >= 65)
				{
					mm_AppleCounters.appleCounterClock = 0;
					appleType = TApple.time;
					
                    Audio.clip = AirPlaneSounds.Instance.MoveTime;   
                    Audio.Play();
				}
				else if (mm_AppleCounters.appleCounterGold >= 80)
				{
					mm_AppleCounters.appleCounterGold = 0;
					appleType = TApple.gold;
					
                    Audio.clip = AirPlaneSounds.Instance.MoveGold; 
                    Audio.Play();
				}
                else if (mm_AppleCounters.apple >= 25 && UnityEngine.Random.Range(0,5) == 1) 
				{
                    mm_AppleCounters.apple = 0;
					appleType = (TApple)UnityEngine.Random.Range(0,2);
				}
		    }
			
			SetupApple(appleType);
		}

		/// <summary>
		/// Bomb keeps whatever reward the Inspector set, and the lower scrollSpeed makes time and
		/// gold apples drift slower than the rest.
		/// </summary>
		public void SetupApple(TApple fType)
		{
			switch (fType)
			{
				case TApple.good:
					reward = 1;
					
					spr.sprite = good;
					scrollSpeed = 1f;
					break;
				case TApple.bomb:
					spr.sprite = bomb;
					scrollSpeed = 1f;
					break;
				case TApple.time:
					reward = 5;
					
					spr.sprite = time;
					scrollSpeed = 0.7f;

				    HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, transform, new Vector3(0, 0, -10), 130).SetSortingLayer("ActiveObjects");

					break;
				case TApple.gold:
					reward = 50;
					
					spr.sprite = gold;
					scrollSpeed = 0.8f;

                    HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, transform, new Vector3(0, -20, -10), 140).SetSortingLayer("ActiveObjects");
					
					break;
			}
		}

		private void OnTriggerEnter2D(Collider2D col)
		{
			DoTriggerStuff(col);
		}

		public void DoTriggerStuff (Collider2D col, bool explode = false)
		{
            mm_Penguin penguin = col.GetComponent<mm_Penguin>();
			
			if (penguin == null)
			{
				return;
			}

            // touched stops a second contact during the one-second fade from applying the effect
            // again.
            if (touched)
            {
                return;
            }

            switch (appleType)
            {
                case TApple.good:
                    _rules.applyScoreChange(reward,transform.position + Vector3.up * 50);
                    break;
                case TApple.bomb:
                    ZenvotoNewAnimator.Instance.PlayFunnyAnim();

                    // When reached through another bomb's blast, a bomb only plays the animation
                    // and returns before touched is set, so it is not destroyed here and does not
                    // chain further.
                    if (explode) return;
                    
                    penguin.ForceThrottle();
                    
                    // Apples tagged collectable within a third of screenWidth (1136 / 3 = 378
                    // units by default) are collected through the explode path, then every object
                    // tagged obstacle is removed.
                    GameObject[] collectables = GameObject.FindGameObjectsWithTag("collectable");

                    foreach (GameObject g in collectables)
                    {
                        mm_Apple apple = g.GetComponent<mm_Apple>();

                        if (apple && Vector3.Distance(transform.position, apple.transform.position) < _rules.screenWidth/3)
                        {
                            apple.DoTriggerStuff(col, true);
                        }
                    }

                    GameObject[] obstacles = GameObject.FindGameObjectsWithTag("obstacle");
                    for (int i = 0; i < obstacles.Length; i++)
                    {
                        Destroy(obstacles[i]);
                    }
                    break;
                case TApple.time:
                    ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                    AirPlaneSounds.Instance.PlayTimeSound();

                    _rules.applyTimeChange(reward,transform.position + Vector3.up * 50);

                    HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, transform, new Vector3(0, 0, 1), 150).Destroy(1.5f);
                    break;
                case TApple.gold:
                    ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                    AirPlaneSounds.Instance.PlayGoldenSound();

                    _rules.applyScoreChange(reward, transform.position + Vector3.up * 50);
                    HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, transform, new Vector3(0, 0, 1), 150).Destroy(1.5f);
                    break;
            }
			
		    touched = true;
            Destroy(gameObject, 1f);
		}
		
		private void Update()
		{		
			if (!Project.Gameplay.Paused)
			{
				Vector3 pos = transform.position;
				
				pos += new Vector3(-_rules.CurrentSpeed * _rules.screenWidth * Time.deltaTime * scrollSpeed, 0, 0);

                if (appleType == TApple.gold || appleType == TApple.time)
                {
                    // y is replaced rather than offset, so these apples ignore their spawn height
                    // and swing between -200 and 200.
                    pos.y = Mathf.Sin(Project.Gameplay.Context.Time.Value) * 200;
                }

				transform.position = pos;
				
				if (touched)
				{
					spr.color = Color.Lerp(spr.color, new Color(1, 1, 1, 0), Time.deltaTime * 10);
					scaler += Time.deltaTime;
					transform.localScale = initialScale * scaler;
				}
				
				if (transform.position.x < -800)
				{
					// Letting a time or gold apple scroll off screen plays the sad animation.
					if (appleType != TApple.good && appleType != TApple.bomb) ZenvotoNewAnimator.Instance.PlaySadAnim();
						
					Destroy(gameObject);
				}

                // Resumes a clip paused in the branch below once play continues; a clip that has
                // simply finished also starts again while the apple exists.
                if (Audio != null && Audio.enabled && !Audio.isPlaying && (Audio.clip != null)  )
                {
                    Audio.Play();
                }
			}
			else
			{
                if (Audio != null && Audio.enabled && Audio.isPlaying)
                {
                    Audio.Pause();
                }
			}
		}
	}
}

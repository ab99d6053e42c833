/*
 * A tappable flower that shows a number. During the guessing window, the first tap checks that
 * number against the current squad size, shows the good or bad overlay, plays sounds and a
 * character reaction, and on a correct answer collects every butterfly's reward. Afterwards the
 * flower swells and the overlay fades over one second of game time.
 */
using UnityEngine;
using System;

namespace CYTEBEX.ValnoRio
{
    public class mm_flowers_flower : mm_basicTapObject
    {
        private Vector3 initialSize;
        public mm_butterfliesGameRules game;
        public TextMesh text;

        public AudioClip[] tapSounds;

        public bool good;
        public int value;
        public float scale = 1f;
        private float timer;
        public SpriteRenderer goodFlower;
        public SpriteRenderer badFlower;
        // Use this for initialization
        void Start()
        {
            initialSize = transform.localScale;
            // The cast gives null when the active rules are not the butterfly rules.
            game = mm_basicGameRules.inst as mm_butterfliesGameRules;
        }

        public override void tapAction()
        {
            if (Project.Gameplay.Paused) return;
            if (game.timeToGuess)
            {
                if (!game.guessed)
                {

                    

                    // Setting guessed first means only the first tap in a round is judged; the
                    // rules clear it when the next squad spawns.
                    game.guessed = true;
                    timer = 1.0f;
                    IdleCounter.Instance.OnTap();

                    // A matching number counts only while the squad is in a state tagged count;
                    // outside that state it is shown as wrong.
                    good = (value == game.butterSquad.Count) && game.squad.GetCurrentAnimatorStateInfo(0).IsTag("count");
                    
                    goodFlower.enabled = good;
                    badFlower.enabled = !good;
                    
                    if (good)
                    {
                        ButterFlySounds.Instance.PlayCorrectSound();
                    }
                    else
                    {
                        ButterFlySounds.Instance.PlayBadSound();
                    }
                    ButterFlySounds.Instance.SlowFlySound();

                    // Squad triggers and rewards also require the count state; outside it only the
                    // overlay and the sounds react.
                    if (game.squad.GetCurrentAnimatorStateInfo(0).IsTag("count"))
                    {
                        
                        if (good)
                        {
                            game.squad.SetTrigger("correct");
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            foreach (GameObject obj in game.butterSquad)
                            {
                                obj.GetComponent<mm_butterfly>().collectReward();
                            }
                        }
                        else
                        {
                            ZenvotoNewAnimator.Instance.PlaySadAnim();
                            game.squad.SetTrigger("incorrect");
                        }
                    }
                }
            }

        }

        public void UpdateText(bool express)
        {
            // With express set and a value above 2, the number is shown as a sum or, one time in
            // three, a difference. For value 5 this gives e.g. 3+2 or 7-2.
            if (express && (value>2))
            {
                if (UnityEngine.Random.Range(0, 3) == 1)
                {
                    int first = UnityEngine.Random.Range(1, 5);
                    
                    text.text = (value + first) + "-" + first;
                }
                else
                {
                    int first = value - UnityEngine.Random.Range(1, value - 1);
                    text.text = first + "+" + (value - first);
                }
                
                text.fontSize = 25;
            }
            else
            {
                text.text = value.ToString();
                text.fontSize = 50;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // timer counts down on the game clock and stops at 0. As it falls, the scale goes from
            // 1.2 to 1 and the overlay alpha from 1 to 0; e.g. timer 0.5 gives scale 1.1 and alpha
            // 0.5.
            timer -= Project.Gameplay.Context.Time.DeltaTime;
            if (timer < 0)
                timer = 0;

            scale = Mathf.Lerp(1f, 1.2f, timer);

            goodFlower.color = new Color(1f, 1f, 1f, timer);
            badFlower.color = new Color(1f, 1f, 1f, timer);

            transform.localScale = initialSize*scale;
        }
    }
}

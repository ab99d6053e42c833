/*
 * Rules for the butterfly counting round. When the squad Animator reaches a state tagged reset,
 * SpawnSquad replaces the old butterflies and deals numbers to the flowers, one of which shows the
 * squad size, and the squad is launched again. gameplay circles the butterflies and opens the
 * guessing window once the squad passes a set x. Flowers read timeToGuess, guessed, squad and
 * butterSquad to judge a tap.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CYTEBEX.ValnoRio
{
    public class mm_butterfliesGameRules : mm_basicGameRules
    {
        public Animator squad;
        public GameObject[] butterflies;
        public GameObject goldButt;
        public GameObject timeButt;
        public GameObject[] flowerText;
        public List<GameObject> butterSquad;

        public int goldCounterMax = 6;
        public int timeCounterMax = 4;
        public float rotor;
        
        public bool spawnedGold;
        public bool spawnedTime;
        public int goldCounter;
        public int timeCounter;

        public bool timeToGuess;
        public bool guessed;
        
        public GameObject squadron;

        public int spawnedFlies;

        public override void Awake()
        {
            base.Awake();

        }

        public override void Start()
        {
            if (Project.Gameplay.Context == null)
            {
                Project.Gameplay.Init(new Project.Examples.TestContext());
            }
            
            base.Start();
            butterSquad = new List<GameObject>();
            
            // When no squad is assigned, the Animator is looked up on an object named Butterflies;
            // initialize and gameplay repeat this lookup while it is missing.
            if (!squad)
            {
                GameObject tmp = GameObject.Find("Butterflies");
                if (tmp)
                    squad = tmp.GetComponent<Animator>();
            }
        }
        
        /// <summary>
        /// Clears the old flock, deals the flower numbers, and spawns squadSize butterflies, some
        /// of them bonus ones.
        /// </summary>
        public void SpawnSquad()
        {
            ButterFlySounds.Instance.FastFlySound();
            goldCounter++;
            timeCounter++;
            spawnedGold = false;
            spawnedTime = false;
            
            spawnedFlies++;
                
            if (butterSquad.Count>0)
            {
                for (int i = 0; i < butterSquad.Count; i++)
                {
                    Destroy(butterSquad[i]);
                }
                butterSquad.Clear();
            }
            // Flowers are found by tag each round, and the first three are indexed, so at least
            // three tagged objects are expected.
            flowerText = GameObject.FindGameObjectsWithTag("flowerText");

            // Squad size is 1 to 4 plus one per 30 units of gameTimer, e.g. a roll of 3 at
            // gameTimer 65 gives 5.
            int squadSize = Random.Range(1, 5) + (int)(gameTimer / 30);

           
            for (int i = 0; i < 3; i++)
            {
                // Decoys are drawn below or above the count, and integer ranges exclude their
                // upper end. For size 5 this gives 1 to 3 or 6 to 8; for size 1 the low pick is 2
                // or 3.
                if (squadSize != 1)
                    flowerText[i].GetComponent<mm_flowers_flower>().value = (Random.Range(0, 2) == 0) ? Random.Range(1, squadSize - 1) : Random.Range(squadSize+1, 9);
                else
                    flowerText[i].GetComponent<mm_flowers_flower>().value = (Random.Range(0, 2) == 0) ? Random.Range(2, 4) : Random.Range(squadSize + 1, 9);
                    
        
            }

            // One randomly chosen tagged flower is then overwritten with the true count.
            flowerText[Random.Range(0, flowerText.Length)].GetComponent<mm_flowers_flower>().value = squadSize;

            for (int i = 0; i < 3; i++)
            {
                // express is false, so plain numbers are shown rather than sums.
                flowerText[i].GetComponent<mm_flowers_flower>().UpdateText(false);
            }

            for (int i = 0; i < squadSize; i++)
            {
                GameObject tmp;

                // Gold is tested before time, and each flag limits its bonus to one per squad; the
                // other slots get random ordinary prefabs.
                if (spawnedFlies == 7 && (!spawnedGold))
                {
                    tmp = Instantiate(goldButt, new Vector3(1144, 0, 0), Quaternion.identity);
                    HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, tmp.transform, new Vector3(18, 12, 0), 130);
                    spawnedGold = true;
                    goldCounter = 0;
                }
                else if (spawnedFlies == 5 && (!spawnedTime))
                {
                    tmp = Instantiate(timeButt, new Vector3(1144, 0, 0), Quaternion.identity);
                    HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, tmp.transform, new Vector3(-30, -60, 0), 115);
                    spawnedTime = true;
                    timeCounter = 0;
                }
                else
                {
                    tmp = Instantiate(butterflies[Random.Range(0, butterflies.Length)], new Vector3(1144, 0, 0), Quaternion.identity);
                }

                // With worldPositionStays false the butterfly sits in the squad's local space, and
                // it is then placed within a radius of up to 300.
                tmp.transform.SetParent(squad.transform, false);
                Vector2 randomPlace = Random.insideUnitCircle * Random.Range(100, 300);

                tmp.transform.localPosition = new Vector3(randomPlace.x, randomPlace.y, 0);
                butterSquad.Add(tmp);
            }
            // The counter restarts only after a gold squad, so the cycle runs 1 to 7, with the
            // time butterfly in squad 5 and gold in squad 7.
            if (spawnedGold)
            {
                spawnedFlies = 0;
            }
        }

        public override void initialize()
        {
            goldCounter = 0;
            timeCounter = 0;
            if (squad==null)
            {
                GameObject tmp = GameObject.Find("Butterflies");
                if (tmp)
                squad = tmp.GetComponent<Animator>();
            }
            if (squad != null)
                squad.Play("butterflies_squad_reset");

            if (squadron==null)
            squadron = GameObject.Find("Butterflies");
            
        }

        public override void finalize()
        {
            if (butterSquad.Count>0)
            {
                for (int i = 0; i < butterSquad.Count; i++)
                {
                    Destroy(butterSquad[i]);
                }
                butterSquad.Clear();
            }
        }

	    // Update is called once per frame
	    public override void gameplay ()
	    {
	        rotor += Time.deltaTime*20;

	        if (squad==null)
	        {
	            GameObject tmp = GameObject.Find("Butterflies");
	            if (tmp)
	            squad = tmp.GetComponent<Animator>();
	        }

	        if (squad != null)
	        {

                for (int i = 0; i < butterSquad.Count; i++)
                {
                    if (butterSquad[i]!=null)
                    {
                        // Butterflies are spaced evenly on a circle of radius 200 around a point
                        // 100 up: with 4 of them and rotor 0, they sit at 0, 90, 180 and 270
                        // degrees.
                        butterSquad[i].transform.localPosition = (Vector3.up * 100) + (Quaternion.Euler(0, 0, rotor + (360.0f / butterSquad.Count) * i) * new Vector3(200, 0, 0));
                    }

                }

	            // The guessing window opens once the squad's world x drops below 345, but only if
	            // this round has not been guessed.
	            if (squad.transform.position.x < 345 && (!guessed) && (!timeToGuess))
	                timeToGuess = true;
	            

	            // During the layer-0 transition with this user name, the butterflies are destroyed
	            // and the list is emptied.
	            if (squad.GetAnimatorTransitionInfo(0).IsUserName("nns") && (butterSquad.Count>0))
	            {
	                for (int i = 0; i < butterSquad.Count; i++)
	                {
	                    Destroy(butterSquad[i]);
	                }
	                butterSquad.Clear();
	            }
	            
	            // A state tagged reset starts a new round: the guess flags and the correct and
	            // incorrect parameters are cleared, so the flowers judge only the new squad.
	            if (squad.GetCurrentAnimatorStateInfo(0).IsTag("reset"))
	            {
	                SpawnSquad();
	                timeToGuess = false;
	                guessed = false;
                    squad.SetTrigger("launch");
	                squad.SetBool("incorrect", false);
	                squad.SetBool("correct", false);
	                squad.Play("butterflies_squad_enter_screen");
	            }

	            

	        }
	    }
    }
}

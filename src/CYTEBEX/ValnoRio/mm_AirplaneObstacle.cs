/*
 * Obstacle spawned by mm_AirplaneGameRules. On Start it picks one random child, disables the
 * Collider2D of every other child and activates the chosen one. Each unpaused frame it slides left
 * at the game's scroll speed and destroys itself past -screenWidth. A trigger contact with an
 * mm_Penguin slows the game and plays the collision sound and the sad animation.
 */
using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{

	public class mm_AirplaneObstacle : MonoBehaviour
	{
		public GameObject[] obstacles;
		
		private mm_AirplaneGameRules _rules;
		
		private void Start()
		{
			_rules = (mm_AirplaneGameRules)mm_AirplaneGameRules.inst;
			
			int random = UnityEngine.Random.Range(0, obstacles.Length);
			
			for (int i = 0; i < obstacles.Length; i++)
			{
				if (i != random)
				{
					obstacles[i].GetComponent<Collider2D>().enabled = false;
				}
			}
			
			obstacles[random].SetActive(true);
		}
		
		public void DoTriggerStuff (Collider2D col)
		{
			mm_Penguin penguin = col.GetComponent<mm_Penguin>();
			
			if (penguin == null)
				return;
			
			_rules.Decelerate();
			
			AirPlaneSounds.Instance.PlayCollisionSound();
			ZenvotoNewAnimator.Instance.PlaySadAnim();
		}

		private void OnTriggerEnter2D(Collider2D col)
		{
			DoTriggerStuff(col);
		}
		
		
		private void Update()
		{
			if (!Project.Gameplay.Paused)
			{
				transform.position += new Vector3(_rules.screenWidth * -_rules.CurrentSpeed * Time.deltaTime, 0f, 0f);
				
				if (transform.position.x < -_rules.screenWidth) Destroy(gameObject);
			}
		}
	}

}

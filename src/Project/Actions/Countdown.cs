/*
 * Each time the object is enabled, counts down on its text label, replaying its Animation every
 * second, then deactivates the object.
 */
using System.Collections;
using UnityEngine;

namespace Project.Actions
{
	public class Countdown : MonoBehaviour 
	{
		[SerializeField]
		private int seconds = 3;

		private void Start ()
		{
	
		}

		private void OnEnable()
		{
			StartCoroutine(DoCountdown());
		}

		private void OnDisable()
		{
		
		}

		/// <summary>
		/// With seconds = 3 it shows 3, 2, 1 one second apart and then hides; zero or less hides at
		/// once.
		/// </summary>
		private IEnumerator DoCountdown()
		{
			var anim = animation;
		
			int n = seconds;
			while (n > 0)
			{
				UIHelper.SetText(gameObject, n.ToString());
				if (anim != null)
				{
					anim.Rewind();
					anim.Play();
				}
				n--;
				yield return new WaitForSeconds(1);
			}
			gameObject.SetActive(false);
		}
	}
}

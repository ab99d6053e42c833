/*
 * Loads a configured scene through SceneLoader when the object starts, optionally after a delay
 * and optionally only after ParentalGate reports success. If the gate is denied, or once the load
 * has been requested, the GameObject destroys itself, so the load runs at most once.
 */
using UnityEngine;
using System.Collections;
using Project.Parental;

namespace Project.Behaviours
{
	public class LoadSceneBehaviour : MonoBehaviour 
	{
		[SerializeField]
		private string loaderSceneName;
		[SerializeField]
		private string sceneName;
		[SerializeField]
		private float delay;
		[SerializeField]
		private bool parentalPermissionRequired;

		void Start()
		{
			if(parentalPermissionRequired)
			{
				ParentalGate.ShowGate((success)=>
				{
					if(success)
					{
						StartCoroutine(Execute());
					}
					else
					{
						Destroy(gameObject);
					}
				});
			}
			else
			{
				StartCoroutine(Execute());
			}	
		}

		public IEnumerator Execute()
		{
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            SceneLoader.LoadScene(sceneName, loaderSceneName);
			// Waits one frame after requesting the load before the object is destroyed.
			yield return null;
			Destroy(gameObject);
		}
	}
}

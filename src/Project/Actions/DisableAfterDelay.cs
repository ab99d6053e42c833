/*
 * Deactivates its GameObject a set number of seconds after every enable.
 */
using UnityEngine;

namespace Project.Actions
{
	public class DisableAfterDelay : MonoBehaviour 
	{
		[SerializeField]
		private float delay = 3;

		void Start () 
		{
	
		}

		void OnEnable ()
		{
			Invoke("Execute", delay);
		}

		private void Execute() 
		{
			gameObject.SetActive(false);
		}
	}
}

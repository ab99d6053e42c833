using System.Collections.Generic;
using UnityEngine;


namespace Games.ZenvotoHockey
{
	public class DestroyerController : MonoBehaviour
	{

		/// <summary>
		/// The objects that have already entered once. The second entry destroys an object.
		/// </summary>
		private HashSet<GameObject> within = new HashSet<GameObject>();
		private	GameObject incomingObject;


		void Update()
		{
			// Once an object is gone, it is forgotten.
			within.RemoveWhere(o => o == null);
		}

		// Пример реализации коллайдера для входа в него любого объекта
		void OnTriggerEnter(Collider col)
		{	
			incomingObject = col.gameObject;

			if (!within.Contains(incomingObject))
			{
				within.Add(incomingObject);
			}
			else 
			{
				// A short delay so other handlers in the same frame still see the object.
				Destroy(incomingObject, 0.1f);
				within.Remove(incomingObject);

			}			
		}
	}
}

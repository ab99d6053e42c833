using UnityEngine;


namespace Games.ZenvotoHockey
{
	public class DestroyerController : MonoBehaviour
	{

		/// <summary>
		/// Tracks whether an object has already entered once. The second entry destroys it.
		/// </summary>
		private bool within;
		private	GameObject incomingObject;


		void Update()
		{
			// Once the object is gone, the count starts over for the next one.
			if(incomingObject == null)
			{
				within =  false;
			}
		}

		// Пример реализации коллайдера для входа в него любого объекта
		void OnTriggerEnter(Collider col)
		{	
			incomingObject = col.gameObject;

			if (!within)
			{
				within = true;
			}
			else 
			{
				// A short delay so other handlers in the same frame still see the object.
				Destroy(incomingObject, 0.1f);
				within = false;

			}			
		}
	}
}

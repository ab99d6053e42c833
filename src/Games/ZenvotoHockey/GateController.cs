/*
 * Reports goals. The first object to enter the trigger raises Goal with its PuckController type,
 * and further entries are ignored until that object has been destroyed. Pucks and gold pucks are
 * destroyed here with a goal sound; snowballs are left in place.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
	public class GateController : MonoBehaviour
	{
		private	bool goal;
		private	GameObject puck;
		public delegate void GateEvents(PuckController.TypeObject typeObject );

		private	AudioSource	audioSource;
		private	SoundController soundController;

		public event GateEvents Goal;

		private void	Awake()
		{
			audioSource = GetComponent<AudioSource>();
		}
		private void		Start()
		{
			soundController = ObjectRiferences.soundController;
		}
		
		private void 		Update()
		{
			// Clears the lock once the entered object is gone.
			if(puck  == null && goal)
			{
				goal =  false;
			}
		}
		
		// Пример реализации коллайдера для входа в него любого объекта
		void OnTriggerEnter(Collider col)
		{
			if (goal )
			{
				return;
			}
			
			PuckController.TypeObject typeObj = col.GetComponent<PuckController>().GetTypeObject();
			if (Goal != null)
			{
				Goal(typeObj);
			}
			puck = col.gameObject;
			if (!typeObj.Equals(PuckController.TypeObject.SNOWBALL))
			{
				Destroy(puck,0.03f);
				soundController.SoundPlay(audioSource , "Goal");
			}
			goal = true;
		}
	}
}

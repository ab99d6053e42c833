/*
 * Spawns collectable objects onto this panel from random prefabs in the collectable settings,
 * tagging each with a sid equal to that prefab's position in the settings list. A pool of
 * available entries keeps a sid from being on screen twice at once. CreateCollectableObject takes
 * an entry out of the pool and records the new controller. UnlockCollectableObject puts the sid
 * back and forgets the controller.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


namespace Games.ZenvotoDumplings.UI
{	
	public class PanelCollectableObjects : PanelBase
	{
		private Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings collectableObjectsSettings;
		private List<CollectableObject> allCollectableObjects;
		private List<CollectableObject> availableCollectableObjects;
		private List<Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers.CollectableObjectsController> createdCollectableObjectsControllers;

		private class CollectableObject
		{
			internal Transform prefab;
			internal int sid;

			internal CollectableObject(Transform prefab, int sid){
				this.prefab = prefab;
				this.sid = sid;
			}
		}



		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			collectableObjectsSettings = GameEngine.GameEngine.GetInstance().GetSettings <Managers.CollectableObjectsManager.Settings.CollectableObjectsSettings>();

			allCollectableObjects = new List<CollectableObject>();
			availableCollectableObjects = new List<CollectableObject>();
			createdCollectableObjectsControllers = new List<Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers.CollectableObjectsController>();

			// Sids follow the prefab order, so three prefabs get 0, 1 and 2; each list holds its
			// own CollectableObject instance for the same sid.
			int id = 0;
			foreach (Transform objectTransform in collectableObjectsSettings.GetObjectPrefabs())
			{
				allCollectableObjects.Add(new CollectableObject(objectTransform, id));
				availableCollectableObjects.Add(new CollectableObject(objectTransform, id));
				id++;
			}

		}



		protected override void DestroyInherit(GameEngine.GameEngineToken token)
		{
			// Finds every controller of this type in the scene, not only the ones recorded in the
			// created list, and destroys their GameObjects.
			Managers.CollectableObjectsManager.Controllers.CollectableObjectsController[] collectableObjectsControllers = FindObjectsOfType<Managers.CollectableObjectsManager.Controllers.CollectableObjectsController>();
			foreach (Managers.CollectableObjectsManager.Controllers.CollectableObjectsController controller in collectableObjectsControllers)
			{
				Destroy(controller.GetGameObject());
			}
		}

		private CollectableObject FindCollectableObject(int sid){
			return allCollectableObjects.FirstOrDefault(cO => cO.sid == sid);
		}



		public Managers.CollectableObjectsManager.Controllers.CollectableObjectsController CreateCollectableObject()
		{
			// When every sid is already out, nothing is spawned and the caller receives null.
			if (availableCollectableObjects.Count == 0){
				return null;
			}

			int randomIndex = UnityEngine.Random.Range(0, availableCollectableObjects.Count);
			CollectableObject collectableObject = availableCollectableObjects[randomIndex];
			// Removing the drawn entry keeps its sid out of later draws until it is unlocked.
			availableCollectableObjects.RemoveAt(randomIndex);

			Managers.CollectableObjectsManager.Controllers.CollectableObjectsController collectableObjectController = Core.BRITETIX_Helper.Instantiate(collectableObject.prefab, GetTransform(), Vector3.zero).gameObject.AddComponent <Managers.CollectableObjectsManager.Controllers.CollectableObjectsController>().SetSid(collectableObject.sid);
			createdCollectableObjectsControllers.Add(collectableObjectController);

			return collectableObjectController;
		}

		/// <summary>
		/// Looks the sid up in the full list and returns it to the pool, so each sid should be
		/// unlocked only once per creation; a second call would add it to the pool twice.
		/// </summary>
		public void UnlockCollectableObject(int sid, Managers.CollectableObjectsManager.Controllers.CollectableObjectsController collectableObjectsController){
			availableCollectableObjects.Add(FindCollectableObject(sid));
			createdCollectableObjectsControllers.Remove(collectableObjectsController);
		}

		public Managers.CollectableObjectsManager.Controllers.CollectableObjectsController GetRandomCollectableObjectsController(){
			// Needs at least one recorded controller, since Random.Range(0, 0) yields 0 and an
			// empty list has no index 0. The controller leaves the recorded list, but its sid
			// stays out of the pool until UnlockCollectableObject.
			int randomIndex = UnityEngine.Random.Range(0, createdCollectableObjectsControllers.Count);
			Games.ZenvotoDumplings.Managers.CollectableObjectsManager.Controllers.CollectableObjectsController collectableObject = createdCollectableObjectsControllers[randomIndex];
			createdCollectableObjectsControllers.Remove(collectableObject);

			return collectableObject;
		}
	}
}

/*
 * Destroys any avatar instance it made before, adds the prefab at Resources
 * "Avatars/<name>/<name>" under placeHolder, then sends OnAvatarLoaded with its IAvatarModel to
 * this GameObject's components. A missing prefab leaves nothing loaded; a prefab without the
 * interface sends null.
 */
using UnityEngine;

namespace Project.Avatars {

	public class AvatarLoader : MonoBehaviour {

		[SerializeField]
		private string avatarName;

		[SerializeField]
		private GameObject placeHolder;
	
		private GameObject _avatarObj;

		private void Start() {
			
			loadAvatar();
		}

		private void loadAvatar() {

			if( _avatarObj != null ) {
				Destroy( _avatarObj );
				_avatarObj = null;
			}


			var avatarObjPrefab = Resources.Load<GameObject>("Avatars/"+avatarName+"/" + avatarName );
			if( avatarObjPrefab == null ) {
				return;
			}

			_avatarObj = NGUITools.AddChild(placeHolder, avatarObjPrefab );

			var model = _avatarObj.GetComponent( typeof(IAvatarModel) ) as IAvatarModel;

			SendMessage( "OnAvatarLoaded", model, SendMessageOptions.DontRequireReceiver );

		}
	}
}

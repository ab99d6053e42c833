/*
 * On click, hands this button's provider to the first ISocialAction found on this object or its
 * parents; nothing happens if there is none.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Buttons
{
	public abstract class SocialButton : MonoBehaviour {
		
		protected abstract Provider GetProvider();

		private void OnClick()
		{
			var socialAction = gameObject.GetComponentInParent(typeof(ISocialAction)) as ISocialAction;
			if (socialAction != null)
			{
				socialAction.ExecuteSocialAction(GetProvider());
			}
		}
	}
}

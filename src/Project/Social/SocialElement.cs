/*
 * Shows one of two objects according to whether the configured provider is logged in, and a
 * separate connecting object while any login is in progress. Connected state is computed at Start
 * and again after each login-finished or logout-finished event; login start, cancel and failure
 * events only toggle the connecting object. The connecting handlers do not filter by provider, so
 * a login on one provider also shows this element's connecting object.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social
{
	public class SocialElement : MonoBehaviour
	{
	    [SerializeField]
		private SocialProviderType providerType;

        [SerializeField]
        private GameObject connectingUI;

        [SerializeField]
        private GameObject connectedUI;

        [SerializeField]
        private GameObject disconnectedUI;
		
	    private void Start()
		{
            UpdateUIStates();
	    }
		
		/// <summary>
		/// Because OnEnable does not refresh the state, changes made while this component is
		/// disabled stay unshown until the next login or logout event.
		/// </summary>
		private void OnEnable()
		{
            ProfileEvents.OnLoginFinished += HandleOnLoginFinished;
		    ProfileEvents.OnLoginStarted += HandleOnLoginStarted;
		    ProfileEvents.OnLoginCancelled += HandleOnLoginCanceled;
		    ProfileEvents.OnLoginFailed += HandleOnLoginFailed;
		    ProfileEvents.OnLogoutFinished += HandleOnLogoutFinished;
		}

		
		private void OnDisable()
		{
		    ProfileEvents.OnLoginFinished -= HandleOnLoginFinished;
            ProfileEvents.OnLoginStarted -= HandleOnLoginStarted;
            ProfileEvents.OnLoginCancelled -= HandleOnLoginCanceled;
            ProfileEvents.OnLoginFailed -= HandleOnLoginFailed;
            ProfileEvents.OnLogoutFinished -= HandleOnLogoutFinished;
        }
		
        private void HandleOnLoginCanceled(Provider provider, string payload)
		{
		    if (connectingUI != null)
		    {
		        connectingUI.SetActive(false);
		    }
		}

		private void HandleOnLoginFailed(Provider provider, string message, string payload)
		{
            if (connectingUI != null)
            {
                connectingUI.SetActive(false);
            }
		}

		private void HandleOnLoginStarted(Provider provider, string payload)
		{
            if (connectingUI != null)
            {
                connectingUI.SetActive(true);
            }
		}

		private void HandleOnLoginFinished(UserProfile profile, string payload)
		{
            if (connectingUI != null)
            {
                connectingUI.SetActive(false);
            }

		    UpdateUIStates();
        }

		private void HandleOnLogoutFinished(Provider provider)
		{
            UpdateUIStates();
        }

        private void UpdateUIStates()
        {
            var provider = SocialConnector.GetProvider(providerType);

            bool isConnected = SoomlaProfile.IsLoggedIn(provider);

            if (connectedUI != null)
            {
                connectedUI.SetActive(isConnected);
            }

            // When both fields point to the same object, that object follows the connected state
            // alone instead of being switched off right after it was switched on.
            if (disconnectedUI != null && disconnectedUI != connectedUI)
            {
                disconnectedUI.SetActive(!isConnected);
            }
        }
    }
}

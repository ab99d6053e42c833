/*
 * Switches arrays of objects between connecting, connected and disconnected groups from Soomla
 * login events for the chosen provider type. Connected state is evaluated at Start and after each
 * login or logout finish; start, cancel and failure events only switch the connecting group, and
 * they react to every provider, not only the configured one. Each group is activated through
 * UIHelper.Activate.
 */
using Soomla.Profile;
using UnityEngine;

namespace Project.Social
{
	///<summary>
	///Отображает элемент в зависимости от состояния соц.провайдера
	///</summary>
	public class SocialUI : MonoBehaviour
	{
        [SerializeField]
        private SocialProviderType providerType;

        [SerializeField]
        private GameObject[] connectingElements;

        [SerializeField]
        private GameObject[] connectedElements;

        [SerializeField]
        private GameObject[] disconnectedElements;
		
		private void Start()
		{
            UpdateUIStates();
        }
		
		/// <summary>
		/// No refresh happens on enable, so a login or logout that finished while this was disabled
		/// is not shown until another such event.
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
            UIHelper.Activate(connectingElements, false);
		}

		private void HandleOnLoginFailed(Provider provider, string message, string payload)
		{
            UIHelper.Activate(connectingElements, false);
		}

		private void HandleOnLoginStarted(Provider provider, string payload)
		{
            UIHelper.Activate(connectingElements, true);
		}

		private void HandleOnLoginFinished(UserProfile profile, string payload)
		{
            UIHelper.Activate(connectingElements, false);
            UpdateUIStates();
        }

		private void HandleOnLogoutFinished(Provider provider)
		{
            UpdateUIStates();
        }

        private void UpdateUIStates()
        {
            // LoggedIn resolves through SocialConnector, so this follows whichever provider holds
            // a session.
            var provider = SocialConnector.GetProvider(providerType);

            bool isConnected = SoomlaProfile.IsLoggedIn(provider);

            UIHelper.Activate(disconnectedElements, !isConnected);
            UIHelper.Activate(connectedElements, isConnected);            
        }
    }
}

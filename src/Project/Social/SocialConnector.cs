/*
 * Keeps one persistent connector that initializes the Soomla profile service and, for the Facebook
 * provider, turns login and contact events into the shared SocialData. After initialization or a
 * Facebook login it requests contacts; the contacts result builds a new SocialData and assigns it
 * to SocialData.Current, and a Facebook logout clears the data and sets Current to null. The
 * static provider helpers map the inspector's provider types to Soomla providers for the UI and
 * the actions.
 */
using Soomla.Profile;
using UnityEngine;


namespace Project.Social
{
    public class SocialConnector : MonoBehaviour
    {
        private static SocialConnector _instance = null;
        /// <summary>
        /// Only this provider's login, logout and contact events update SocialData; Twitter events
        /// are ignored here.
        /// </summary>
        private static Provider defaultProvider = Provider.FACEBOOK;

		public static Provider GetProvider(SocialProviderType providerType)
		{
			// LoggedIn resolves to the provider that is logged in, which may be null. Unknown types
			// fall back to Facebook.
			if (providerType == SocialProviderType.Facebook)
			{
				return Provider.FACEBOOK;
			}
			else if (providerType == SocialProviderType.Twitter)
			{
				return Provider.TWITTER;
			}
			else if (providerType == SocialProviderType.LoggedIn)
			{
				return GetLoggedInProvider();
			}

			return Provider.FACEBOOK;
		}

		/// <summary>
		/// Facebook is checked first, so when both providers are logged in this returns Facebook.
		/// </summary>
		public static Provider GetLoggedInProvider()
		{
			if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
			{
				return Provider.FACEBOOK;
			}
			if (SoomlaProfile.IsLoggedIn(Provider.TWITTER))
			{
				return Provider.TWITTER;
			}

			return null;
		}

        private void Awake()
        {
            // A later copy removes only its own component and leaves _instance pointing at the
            // first; its OnDestroy then sees that it is not the instance and clears nothing.
            if (_instance != null)
            {
                Destroy(this);
                return;
            }
            _instance = this;
            DontDestroyOnLoad(this);
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        void Start()
        {
            // Completion of initialization arrives through OnSoomlaProfileInitialized, which this
            // component subscribes to in OnEnable.
            SoomlaProfile.Initialize();
        }

        private void OnEnable()
        {
            ProfileEvents.OnSoomlaProfileInitialized += HandleProfileInitialized;
            ProfileEvents.OnLoginFinished += HandleLoginFinished;
            ProfileEvents.OnLogoutFinished += HandleLogoutFinished;
            ProfileEvents.OnGetContactsFinished += HandleGetContactsFinished;			
		}
		        
		private void OnDisable()		
		{
            ProfileEvents.OnSoomlaProfileInitialized -= HandleProfileInitialized;
            ProfileEvents.OnLoginFinished -= HandleLoginFinished;
            ProfileEvents.OnLogoutFinished -= HandleLogoutFinished;
            ProfileEvents.OnGetContactsFinished -= HandleGetContactsFinished;
        }

        private void HandleProfileInitialized()
        {
            var provider = defaultProvider;

            // Covers a session that is already logged in when initialization finishes, since
            // HandleLoginFinished reacts only to a new login.
            if (SoomlaProfile.IsLoggedIn(provider))
            {
                Debug.Log("SocialConnector: Already connected. Request Contacts");
                SoomlaProfile.GetContacts(provider);
            }
        }

        private void HandleLoginFinished(UserProfile profile, string payload)
        {
            if (profile == null)
                return;

            if (profile.Provider == defaultProvider)
            {
                Debug.Log("SocialConnector: Login finished. Request Contacts");
                SoomlaProfile.GetContacts(defaultProvider);
            }
        }

        private void HandleLogoutFinished(Provider provider)
        {
            if (provider == defaultProvider)
            {
                // Reset empties the old object's contacts and photos before it is dropped;
                // assigning null raises OnCurrentChanged when a value was set.
                if (SocialData.Current != null)
                {
                    SocialData.Current.Reset();
                }
                SocialData.Current = null;
            }
        }

        private void HandleGetContactsFinished(Provider provider, SocialPageData<UserProfile> contacts, string payload)
        {
            if (provider == defaultProvider)
            {
                var profile = SoomlaProfile.GetStoredUserProfile(defaultProvider);
                // A null profile is only logged; the SocialData is still built, and
                // SocialData.IsAvailable then reports false.
                if (profile == null)
                {
                    Debug.Log("SocialConnector: UserProfile is null");
                }
                var data = new SocialData(profile);
                // Only the returned page of contacts is stored.
                data.Contacts = contacts.PageData.ToArray();
                Debug.Log("SocialConnector: Update SocialData");
                SocialData.Current = data;
            }
        }

        private static bool IsAvailable()
        {
            return _instance != null;
        }

        private static bool IsLoggedIn()
        {
            return SoomlaProfile.IsLoggedIn(defaultProvider);
        }

        private static bool IsLoggedIn(Provider prov)
        {
            if (prov == null)
                return false;

            return SoomlaProfile.IsLoggedIn(prov);
        }
    }
}

// Stand-in for Soomla Profile (social sign-in and sharing): signs in a local profile (id and name from the
// SOCIAL_PROFILE setting, "player" by default; contacts from SOCIAL_CONTACTS, comma-separated), keeps the
// sign-in in PlayerPrefs as the SDK keeps its session, raises the SDK's events in its order, and prints the
// stories posted. No social network is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla {
	public static class SoomlaUtils {
		public static void LogDebug( string tag, string message ) { Debug.Log(tag + " " + message); }
	}
}

namespace Soomla.Profile {

	public sealed class Provider {
		readonly string _name;
		Provider( string name ) { _name = name; }
		public static readonly Provider FACEBOOK = new Provider("facebook");
		public static readonly Provider TWITTER = new Provider("twitter");
		public static readonly Provider GOOGLE = new Provider("google");
		public static Provider fromString( string name ) { return new[] { FACEBOOK, TWITTER, GOOGLE }.FirstOrDefault(p => p._name == name); }
		public override string ToString() { return _name; }
	}

	public class UserProfile {
		public Provider Provider { get; private set; }
		public string ProfileId { get; private set; }
		public string Username { get; private set; }
		public string Email { get; private set; }
		public string FirstName { get; private set; }
		public string LastName { get; private set; }
		public string AvatarLink { get; private set; }
		public UserProfile( Provider provider, string profileId, string username, string email, string firstName, string lastName, string avatarLink = "" ) {
			Provider = provider; ProfileId = profileId; Username = username; Email = email; FirstName = firstName; LastName = lastName; AvatarLink = avatarLink;
		}
	}

	public class SocialPageData<T> {
		public List<T> PageData = new List<T>();
		public int PageNumber;
		public bool HasMore;
	}

	public static class ProfileEvents {
		public delegate void Action();
		public static event Action OnSoomlaProfileInitialized = delegate { };
		public static event Action<Provider, string> OnLoginStarted = delegate { };
		public static event Action<UserProfile, string> OnLoginFinished = delegate { };
		public static event Action<Provider, string, string> OnLoginFailed = delegate { };
		public static event Action<Provider, string> OnLoginCancelled = delegate { };
		public static event Action<Provider> OnLogoutStarted = delegate { };
		public static event Action<Provider> OnLogoutFinished = delegate { };
		public static event Action<Provider, SocialPageData<UserProfile>, string> OnGetContactsFinished = delegate { };
		public static event Action<Provider, string> OnSocialActionFinished = delegate { };

		internal static void Initialized() { OnSoomlaProfileInitialized(); }
		internal static void LoginStarted( Provider p ) { OnLoginStarted(p, ""); }
		internal static void LoginFinished( UserProfile u ) { OnLoginFinished(u, ""); }
		internal static void LogoutStarted( Provider p ) { OnLogoutStarted(p); }
		internal static void LogoutFinished( Provider p ) { OnLogoutFinished(p); }
		internal static void ContactsFinished( Provider p, SocialPageData<UserProfile> d ) { OnGetContactsFinished(p, d, ""); }
		internal static void SocialActionFinished( Provider p ) { OnSocialActionFinished(p, ""); }
	}

	public static class SoomlaProfile {
		/// <summary> The local profile's id and name (setting SOCIAL_PROFILE). </summary>
		public static string LocalProfileId = Environment.GetEnvironmentVariable("SOCIAL_PROFILE") ?? "player";
		/// <summary> The ids of the local profile's contacts (setting SOCIAL_CONTACTS). </summary>
		public static string[] LocalContacts = (Environment.GetEnvironmentVariable("SOCIAL_CONTACTS") ?? "")
			.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		/// <summary> The stories posted, newest last. </summary>
		public static readonly List<string> Stories = new List<string>();

		static string Key( Provider p ) { return "soomla.profile." + p + ".loggedIn"; }

		public static void Initialize() { ProfileEvents.Initialized(); }
		public static bool IsLoggedIn( Provider provider ) { return provider != null && PlayerPrefs.GetInt(Key(provider), 0) == 1; }

		/// <summary>
		/// Login always succeeds here at once, so OnLoginFailed and OnLoginCancelled are never
		/// raised. Every event also carries an empty string in place of the payload, which Soomla
		/// hands back from the call.
		/// </summary>
		public static void Login( Provider provider, string payload = "" ) {
			ProfileEvents.LoginStarted(provider);
			PlayerPrefs.SetInt(Key(provider), 1);
			Debug.Log("[Soomla] " + provider + ": signed in as " + LocalProfileId);
			ProfileEvents.LoginFinished(GetStoredUserProfile(provider));
		}
		public static void Logout( Provider provider ) {
			ProfileEvents.LogoutStarted(provider);
			PlayerPrefs.DeleteKey(Key(provider));
			Debug.Log("[Soomla] " + provider + ": signed out");
			ProfileEvents.LogoutFinished(provider);
		}
		public static UserProfile GetStoredUserProfile( Provider provider ) {
			if( !IsLoggedIn(provider) ) return null;
			return new UserProfile(provider, LocalProfileId, LocalProfileId, LocalProfileId + "@example.com", LocalProfileId, "");
		}
		public static void GetContacts( Provider provider, string payload = "" ) {
			var page = new SocialPageData<UserProfile>();
			if( IsLoggedIn(provider) ) {
				page.PageData.AddRange(LocalContacts.Select(c => new UserProfile(provider, c, c, c + "@example.com", c, "")));
			}
			ProfileEvents.ContactsFinished(provider, page);
		}
		/// <summary>
		/// Only provider, message, name and link go into the recorded story; caption, description
		/// and pictureUrl are ignored, and Soomla would post them along with the story.
		/// </summary>
		public static void UpdateStory( Provider provider, string message, string name, string caption, string description,
			string link, string pictureUrl, string payload = "" ) {
			var story = provider + ": " + message + (string.IsNullOrEmpty(name) ? "" : " [" + name + "]") + (string.IsNullOrEmpty(link) ? "" : " " + link);
			Stories.Add(story);
			Debug.Log("[Soomla] story posted to " + story);
			ProfileEvents.SocialActionFinished(provider);
		}
		public static void UpdateStatus( Provider provider, string status, string payload = "" ) {
			UpdateStory(provider, status, "", "", "", "", "", payload);
		}
	}
}

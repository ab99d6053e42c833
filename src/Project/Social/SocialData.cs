/*
 * Holds the logged-in user's profile, their contacts and a photo cache, with one static Current
 * instance that the UI listens to through OnCurrentChanged. SocialConnector replaces or clears
 * Current as Facebook login, contacts and logout events arrive.
 */
using JalbeBex;
using System;
using System.Collections.Generic;
using Soomla.Profile;

namespace Project.Social
{
	public class SocialData
	{
		private static SocialData _current = null;

		public static event Action OnCurrentChanged;
		public static SocialData Current
		{
			get
			{
				return _current;
			}
			set
			{
				// Reassigning the same instance raises no event.
				if (_current != value)
				{
					_current = value;

					UnityEngine.Debug.Log("SocialData.Current changed");

					if (OnCurrentChanged != null)
						OnCurrentChanged();
				}
			}
		}

		public static bool IsAvailable()
		{
			// Requires both a current instance and a non-null profile, so data built from a
			// missing profile counts as unavailable.
			return _current != null && _current.Profile != null;
		}

		private UserProfile _profile;
		public Provider Provider
		{
			get { return _profile.Provider; }
		}

		private List<UserProfile> _contacts = new List<UserProfile>();
		private WebTextureCache _photos = new WebTextureCache();

		public SocialData(UserProfile profile)
		{
			_profile = profile;
		}

		public void Reset()
		{
			_photos.Clear();
			_contacts.Clear();
		}

		public bool IsValid { get { return _profile != null; } }

		public UserProfile Profile { get { return _profile; } }

		public UserProfile[] Contacts
		{
			// Returns a fresh array each time, so callers cannot change the stored list.
			get { return _contacts.ToArray(); }

			set
			{
				_contacts.Clear();
				// A null array makes AddRange throw after the list has already been cleared.
				_contacts.AddRange(value);
			}
		}

		public string[] GetProfileIds(bool includeUser)
		{
			List<string> list = new List<string>();
			if (includeUser)
			{
				list.Add(_profile.ProfileId);
			}
			foreach (var profile in _contacts)
			{
				list.Add(profile.ProfileId);
			}

			return list.ToArray();
		}

		public UserProfile GetProfileById(string profileId)
		{
			if (profileId == _profile.ProfileId)
				return _profile;

			return _contacts.Find(l => (l.ProfileId == profileId));
		}

		public WebTextureCache Photos { get { return _photos; } }
	}
}

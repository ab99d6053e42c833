/*
 * Project-wide social configuration asset holding the invite and feed templates, the status
 * captions and the app URL that published stories link to. The current accessor loads it from
 * Resources on first use and caches it.
 */
using UnityEngine;

namespace Project.Social {
    public class SocialSettings : ScriptableObject
    {
        private static SocialSettings _current = null;
        public static SocialSettings current
        {
            get
            {
                if (_current == null)
                {
                    _current = Resources.Load<SocialSettings>("Social/SocialSettings");
                }

                // When no asset exists, a blank instance with the field defaults is created and
                // cached, so later calls return it rather than loading again.
                if (_current == null)
                {
                    _current = CreateInstance<SocialSettings>();
                }

                return _current;
            }
        }

        public InviteContent inviteContent;

        [Header("Feeds Settings")]
        public FeedContent newAchievementFeedTemplate;
        public FeedContent newRecordFeedTemplate;
        public FeedContent beatFriendFeedTemplate;
        public FeedContent newRankReachedFeedTemplate;

		[Header("UI Settings")]
        public string logginInCaption = "Logging in to {provider}";
        public string loginCaption = "Logged in to {provider}";
        public string logoutCaption = "Logged out from {provider}";

        public string sendingDataCaption = "Sending data...";

        public string socialActionStartCaption = "Sending data...";
        public string socialActionCompleteCaption = "Data sent";
        public string socialActionCancelCaption = "Data send failed!";

		[Header("Invite Settings")]
		[Tooltip("Must start from http:// or https://")]
		public string appUrl = "http://www.com";
	}
}

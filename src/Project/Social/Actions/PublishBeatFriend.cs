/*
 * Posts a story to the chosen provider, built from the beat-friend feed template and linking to
 * the configured app URL.
 */
using Project.Parental;
using Soomla.Profile;
using Project.Social.Actions;
using UnityEngine;

namespace Project.Social.Actions
{
    public class PublishBeatFriend : SocialAction
    {        
        protected override void internalExecute(Provider provider)
        {
            // The story is built from a copy, so the settings asset's template is not altered.
            var feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.beatFriendFeedTemplate);

            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl, string.Empty);
        }
    }
}

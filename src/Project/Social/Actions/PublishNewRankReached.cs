/*
 * Posts a story announcing the player's current rank, formatting the rank template text with the
 * player's total star count.
 */
using Project.Parental;
using Soomla.Profile;
using UnityEngine;
using Project;
using Project.Social.Actions;

namespace Project.Social.Actions
{
    public class PublishNewRankReached : SocialAction
    {        
        protected override void internalExecute(Provider provider)
        {            
            // A copy is formatted so the template in SocialSettings keeps its unformatted text for
            // later posts.
            var feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.newRankReachedFeedTemplate);
            feed.text = PlayerRank.current.FormatText(feed.text, App.Player.Progress.TotalStars);

            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl, string.Empty);
        }
    }
}

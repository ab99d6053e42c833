/*
 * Posts a new-achievement story whose text is the template formatted by the achievement found
 * through this object, or the raw template text when none is found.
 */
using Project.Parental;
using Soomla.Profile;
using UnityEngine;
using Project.Views;
using Project.Social.Actions;

namespace Project.Social.Actions
{
    public class PublishNewAchievement : SocialAction
    {        
        protected override void internalExecute(Provider provider)
        {
            var achView = AchievementView.GetView(gameObject);
            
            
            // Copying keeps the shared template text unformatted, so the next publish formats from
            // the original again.
            var feed = new FeedContent();
            feed.CopyFrom(SocialSettings.current.newAchievementFeedTemplate);
            if (achView != null)
            {            
                feed.text = achView.Achievement.FormatText(feed.text);
            }
            Debug.LogWarning("Publish new achievement");
            SoomlaProfile.UpdateStory(provider, feed.text, feed.title, string.Empty, string.Empty, SocialSettings.current.appUrl, feed.pictureUrl, string.Empty);
        }
    }
}

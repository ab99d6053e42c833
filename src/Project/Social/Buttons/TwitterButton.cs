/*
 * Social button that always targets the Twitter provider.
 */
using Soomla.Profile;

namespace Project.Social.Buttons
{
    public class TwitterButton : SocialButton
    {
        protected override Provider GetProvider()
        {
            return Provider.TWITTER;
        }
    }
}

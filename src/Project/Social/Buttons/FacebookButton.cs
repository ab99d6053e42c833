/*
 * Social button that always targets the Facebook provider.
 */
using Soomla.Profile;

namespace Project.Social.Buttons
{
	public class FacebookButton : SocialButton
	{
		protected override Provider GetProvider()
		{
			return Provider.FACEBOOK;
		}
	}
}

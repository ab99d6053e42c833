using Soomla.Profile;

namespace Project.Social
{
	public enum SocialProviderType
	{
		LoggedIn,
		Facebook,
		Twitter,
	}
	
	/// <summary>
	/// Takes the Soomla Profile Provider, not the local SocialProviderType enum.
	/// </summary>
	public interface ISocialAction
	{
		// Разместить что камбудь в соц. сетях каким либо образом
		void ExecuteSocialAction(Provider provider);
	}
}

/*
 * Sends a Facebook app request carrying the configured invite text; unlike SocialAction subclasses
 * it skips the parental gate and the login step.
 */
using Facebook;
using Project.Parental;
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Actions
{
	public class InviteFriends : MonoBehaviour, ISocialAction
	{

		void ISocialAction.ExecuteSocialAction(Provider provider)
		{
			FacebookDelegate callback = delegate(FBResult result)
			{
			};

			FB.AppRequest(
				message: SocialSettings.current.inviteContent.text,
				data: string.Empty,
				title: string.Empty,
				callback: callback);
		}
	}
}

/*
 * On click, sends a Facebook app request whose message comes from
 * SocialSettings.current.inviteContent. Nothing happens unless the user is logged in, and an empty
 * callback discards the result.
 */
using Facebook;
using Project.Social;

namespace Project.Buttons
{
    public class FacebookInviteButton : CustomButton
	{
		public FacebookInviteButton()
		{
		}

		void Start()
		{
		}

		protected override void DoOnClick ()
		{
            Invite();
		}

        public void Invite()
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }
            FacebookDelegate callback = delegate(FBResult result)
            {

            };
            FB.AppRequest(
                SocialSettings.current.inviteContent.text,
                null,
                null,
                null,
                null,
                string.Empty,
                string.Empty,
                callback);
        }
    }
}

/*
 * Toggles the provider session through the SocialAction flow: it logs in when logged out, and logs
 * out only when allowLogout is set.
 */
using Project.Parental;
using Soomla;
using Soomla.Profile;
using UnityEngine;

namespace Project.Social.Actions
{
    public class LoginLogout : SocialAction
    {
        [SerializeField]
        private bool allowLogout = false;

        /// <summary>
        /// Returning false lets ProcessAction call internalExecute at once instead of logging in
        /// first.
        /// </summary>
        protected override bool LoginRequired()
        {
            return false;
        }

        protected override void internalExecute(Provider provider)
        {
            if (!SoomlaProfile.IsLoggedIn(provider))
            {
                SoomlaProfile.Login(provider);                
            }
            else if (allowLogout)
            {
                SoomlaProfile.Logout(provider);
            }
        }        
    }
}

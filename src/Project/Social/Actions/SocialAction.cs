/*
 * Base for gated social actions: a button call first passes the parental gate, then a coroutine
 * logs the player in to the provider if the subclass needs it, and only then runs the subclass's
 * internalExecute. A failed or cancelled login stops the waiting coroutine, so the action is
 * dropped rather than retried.
 */
using Project.Parental;
using Soomla.Profile;
using System.Collections;
using UnityEngine;

namespace Project.Social.Actions
{        
    public abstract class SocialAction : MonoBehaviour, ISocialAction
    {
        protected abstract void internalExecute(Provider provider);

        void ISocialAction.ExecuteSocialAction(Provider provider)
        {
            Debug.Log("SocialAction: Execute " + GetType().Name);
            // When the gate reports failure, no coroutine starts and nothing happens.
            ParentalGate.ShowGate(success => {
                if (success)
                {
                    StartCoroutine(ProcessAction(provider));                
                }
            });            
        }

        protected virtual bool LoginRequired()
        {
            return true;
        }
        

        protected virtual void OnEnable()
        {
            // Login failure and cancel events from any provider end this component's coroutines,
            // which breaks the wait loop in ProcessAction.
            ProfileEvents.OnLoginFailed += HandleLoginFailed;
            ProfileEvents.OnLoginCancelled += HandleLoginCanceled;
        }

        protected virtual void OnDisable()
        {
            ProfileEvents.OnLoginFailed -= HandleLoginFailed;
            ProfileEvents.OnLoginCancelled -= HandleLoginCanceled;
        }        

        protected virtual void HandleLoginFailed(Provider provider, string errorMessage, string payload)
        {            
            StopAllCoroutines();
        }

        protected virtual void HandleLoginCanceled(Provider provider, string payload)
        {
            StopAllCoroutines();
        }

        private System.Collections.IEnumerator ProcessAction(Provider provider)
        {
            if (LoginRequired() && !SoomlaProfile.IsLoggedIn(provider))
            {
                SoomlaProfile.Login(provider);

                // Polls once per frame until logged in; without a failure or cancel event this
                // wait has no time limit.
                while (!SoomlaProfile.IsLoggedIn(provider))
                {
                    yield return null;
                }
            }

            if (LoginRequired() && !SoomlaProfile.IsLoggedIn(provider))
            {
                yield break;
            }

            internalExecute(provider);            
        }
    }
}

/*
 * Drives the character's Spine skeleton animation: a looping ZenvotoIdle4 is the base, and other
 * animations are requested with a delay, played once and followed by a return to the idle loop.
 * Requests go through the public PlayAnimation, which is gated by canPlayNewAnimation and a
 * cooldown timer, and Update plays the stored type when the delay timer fires. The handler on the
 * skeleton state's End event re-arms the cooldown and idle timers, reopens the gate and chains
 * back to ZenvotoIdle4. FixedUpdate plays a random idle whenever the idle timer is ready.
 */
using Games.ZenvotoDumplings.Core;
using Games.ZenvotoDumplings.GameEngine.Managers.MusicManager;
using Games.ZenvotoDumplings.Managers.ZenvotoAnimationManager.Settings;
using Games.ZenvotoDumplings.Types;
using UnityEngine;
using static Games.ZenvotoDumplings.Managers.ZenvotoAnimationManager.Settings.ZenvotoAnimationSettings;

namespace Games.ZenvotoDumplings.GameEngine.Managers.ZenvotoAnimationManager
{
    public class ZenvotoAnimationManager : ManagerBase
    {
        private SkeletonAnimation zenvotoSkeletonAnimation;
        private MusicManager.MusicManager musicManager;

        private ZenvotoAnimationSettings zenvotoAnimationSettings;

        private BRITETIX_Timer delayBeforePlayTimer;

        /// <summary>
        /// The type waiting on delayBeforePlayTimer; playingAnimationType is the one last started
        /// and nextAnimationType the one the private PlayAnimation last set.
        /// </summary>
        private ZenvotoAnimationType zenvotoAnimationType;
        private ZenvotoAnimationType playingAnimationType;
        private ZenvotoAnimationType nextAnimationType;

        private BRITETIX_Timer playIdleAnimationTimer;
        private float playIdleAnimationDelay;

        /// <summary>
        /// The gate is closed by a requested non-idle animation and reopened by the End handler;
        /// the timer adds a cooldown of playNewAnimationDelay after animations end.
        /// </summary>
        private bool canPlayNewAnimation;
        /// <summary>
        /// True when the current animation was started by a request or at startup; the End handler
        /// then skips the return to idle once and clears the flag.
        /// </summary>
        private bool interruptedAnimation;
        private BRITETIX_Timer canPlayNewAnimationTimer;
        private float playNewAnimationDelay;

        override protected void InitializeInherit(GameEngineToken token)
        {
            zenvotoSkeletonAnimation = GameEngine.GetInstance().GetZenvotoSkeletonAnimation();

            musicManager = GameEngine.GetInstance().GetManager<MusicManager.MusicManager>();

            zenvotoAnimationSettings = GameEngine.GetInstance().GetSettings<ZenvotoAnimationSettings>();

            canPlayNewAnimation = true;
            canPlayNewAnimationTimer = new BRITETIX_Timer();
            playNewAnimationDelay = 3f;
            playIdleAnimationDelay = 8f;
            playIdleAnimationTimer = new BRITETIX_Timer();

            interruptedAnimation = false;

            playIdleAnimationTimer.Wait(playIdleAnimationDelay);
        }

        override protected void StartInherit(GameEngineToken token)
        {
            // A zero wait opens the cooldown so the first request is not blocked.
            canPlayNewAnimationTimer.Wait(0);
            playIdleAnimationTimer.Wait(playIdleAnimationDelay);

            // Starts the idle loop directly, bypassing the request gate.
            PlayAnimation(ZenvotoAnimationType.ZenvotoIdle4, true, true);
        }

        override protected void UpdateInherit(GameEngineToken token)
        {
            if (delayBeforePlayTimer != null && delayBeforePlayTimer.IfReady())
            {
                delayBeforePlayTimer = null;
                // A requested animation plays once, without looping, and is marked as an
                // interruption.
                PlayAnimation(zenvotoAnimationType, false, true);
            }
        }

        override protected void FixedUpdateInherit(GameEngineToken token)
        {
            if (playIdleAnimationTimer.IfReady())
            {
                // The next random idle is 20 seconds away unless an animation end or
                // ResetIdleAnimationTimer re-arms the timer with the 8-second delay.
                playIdleAnimationTimer.Wait(20f);
                PlayRandomIdleAnimation(0f);
            }
        }

        override protected void DestroyInherit(GameEngineToken token)
        {
            zenvotoSkeletonAnimation.state.End -= ListenerUpdateComplete;
        }

        public void PauseTimer()
        {
            canPlayNewAnimationTimer.Pause();
            playIdleAnimationTimer.Pause();
        }

        public void ResumeTimer()
        {
            canPlayNewAnimationTimer.Resume();
            playIdleAnimationTimer.Resume();
        }

        /// <summary>
        /// The first pair of branches only re-arms the cooldown, after a non-idle animation that
        /// was not a request or when anything other than ZenvotoIdle4 was last set. The idle timer
        /// then restarts, and if the ended animation was neither a request nor the idle loop, the
        /// idle loop starts again with interruption false.
        /// </summary>
        private void ListenerUpdateComplete(Spine.AnimationState state, int trackindex)
        {
            if (!interruptedAnimation && nextAnimationType == ZenvotoAnimationType.ZenvotoIdle4 && playingAnimationType != ZenvotoAnimationType.ZenvotoIdle4)
            {
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);
            }
            else if (nextAnimationType != ZenvotoAnimationType.ZenvotoIdle4)
            {
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);
            }

            playIdleAnimationTimer.Wait(playIdleAnimationDelay);

            if (!interruptedAnimation && playingAnimationType != ZenvotoAnimationType.ZenvotoIdle4)
            {
                canPlayNewAnimationTimer.Wait(playNewAnimationDelay);
                playingAnimationType = ZenvotoAnimationType.ZenvotoIdle4;
                PlayAnimation(ZenvotoAnimationType.ZenvotoIdle4, true, false);
            }

            interruptedAnimation = false;
            canPlayNewAnimation = true;
        }

        private void PlayAnimation(ZenvotoAnimationType zenvotoAnimationType, bool loop, bool interruption)
        {
            // The result is read without a null check, so every type that gets played needs a
            // settings entry.
            ZenvotoAnimationSettingsHolder zenvotoAnimationSettings = this.zenvotoAnimationSettings.GetZenvotoAnimation(zenvotoAnimationType);

            nextAnimationType = zenvotoAnimationType;
            interruptedAnimation = interruption;

            zenvotoSkeletonAnimation.loop = loop;
            zenvotoSkeletonAnimation.AnimationName = zenvotoAnimationSettings.animationName;
            zenvotoSkeletonAnimation.Reset();

            // Removing before adding keeps a single subscription, so the handler runs once per End
            // even though this method runs many times.
            zenvotoSkeletonAnimation.state.End -= ListenerUpdateComplete;
            zenvotoSkeletonAnimation.state.End += ListenerUpdateComplete;

            // Every listed type plays its own sound clip; ZenvotoIdle4 is not listed, so the idle
            // loop plays no clip here.
            switch (zenvotoAnimationType)
            {
                case ZenvotoAnimationType.ZenvotoFunny1:
                case ZenvotoAnimationType.ZenvotoFunny2:
                case ZenvotoAnimationType.ZenvotoFunny3:
                case ZenvotoAnimationType.ZenvotoFunny4:
                    {
                        musicManager.PlayZenvotoSoundAudioClip(zenvotoAnimationType);
                        break;
                    }

                case ZenvotoAnimationType.ZenvotoIdle1:
                case ZenvotoAnimationType.ZenvotoIdle2:
                case ZenvotoAnimationType.ZenvotoIdle3:
                    {
                        musicManager.PlayZenvotoSoundAudioClip(zenvotoAnimationType);
                        break;
                    }

                case ZenvotoAnimationType.ZenvotoSad1:
                case ZenvotoAnimationType.ZenvotoSad2:
                case ZenvotoAnimationType.ZenvotoSad3:
                case ZenvotoAnimationType.ZenvotoSad4:
                    {
                        musicManager.PlayZenvotoSoundAudioClip(zenvotoAnimationType);
                        break;
                    }
            }

            playingAnimationType = zenvotoAnimationType;
        }

        /// <summary>
        /// Ignored while the gate is closed or the cooldown runs. A ZenvotoIdle4 request keeps the
        /// gate open, so a later request can still replace it before its delay ends; any other type
        /// closes the gate until its End.
        /// </summary>
        public void PlayAnimation(ZenvotoAnimationType zenvotoAnimationType, float delayTime)
        {
            if (!canPlayNewAnimation || !canPlayNewAnimationTimer.IfReady())
            {
                return;
            }

            if (zenvotoAnimationType == ZenvotoAnimationType.ZenvotoIdle4)
            {
                canPlayNewAnimation = true;
            }
            else
            {
                canPlayNewAnimation = false;
            }

            // A new timer replaces any pending one, and the stored type is what Update plays when
            // it fires.
            delayBeforePlayTimer = new BRITETIX_Timer().Wait(delayTime);
            this.zenvotoAnimationType = zenvotoAnimationType;
        }

        public void PlayRandomFunnyAnimation(float delayTime)
        {
            ZenvotoAnimationType[] funnyTypes = new ZenvotoAnimationType[]
            {
                ZenvotoAnimationType.ZenvotoFunny1,
                ZenvotoAnimationType.ZenvotoFunny2,
                ZenvotoAnimationType.ZenvotoFunny3
            };

            // Random.Range with ints excludes the upper bound, so the pick is one of the three
            // listed entries.
            PlayAnimation(funnyTypes[UnityEngine.Random.Range(0, funnyTypes.Length)], delayTime);
        }

        public void PlayRandomSadAnimation(float delayTime)
        {
            ZenvotoAnimationType[] sadTypes = new ZenvotoAnimationType[]
            {
                ZenvotoAnimationType.ZenvotoSad1,
                ZenvotoAnimationType.ZenvotoSad2,
                ZenvotoAnimationType.ZenvotoSad3,
                ZenvotoAnimationType.ZenvotoSad4
            };

            PlayAnimation(sadTypes[Random.Range(0, sadTypes.Length)], delayTime);
        }

        public void PlayRandomIdleAnimation(float delayTime)
        {
            ZenvotoAnimationType[] idleTypes = new ZenvotoAnimationType[]
            {
                ZenvotoAnimationType.ZenvotoIdle1,
                ZenvotoAnimationType.ZenvotoIdle2,
                ZenvotoAnimationType.ZenvotoIdle3
            };

            PlayAnimation(idleTypes[Random.Range(0, idleTypes.Length)], delayTime);
        }

        /// <summary>
        /// Only lengthens a shorter wait: with 15 seconds of a 20-second wait left nothing changes,
        /// and with 5 left it is set back to 8.
        /// </summary>
        public void ResetIdleAnimationTimer()
        {
            if (playIdleAnimationTimer.GetLeftTimeInS() < playIdleAnimationDelay)
            {
                playIdleAnimationTimer.Wait(playIdleAnimationDelay);
            }
        }
    }
}

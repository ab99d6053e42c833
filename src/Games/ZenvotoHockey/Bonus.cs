/*
 * A bonus on the hockey field that shows a glow and removes itself after five seconds. When
 * something touches it, it applies its effect through the game manager and plays a sound. Whether
 * it times out or is picked up, OnDestroy calls the conveyor controller's reset for its type.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
    public class Bonus : MonoBehaviour
    {
        public BonusType type;
        private float delay = 5f;
        private GamaeManager gamaeManager;
        private BonusSoundsSource bonusSoundsSource;

        void Start ()
        {
            // References come from the shared ObjectRiferences fields; BonusSoundsSource fills its
            // entry in Awake.
            gamaeManager = ObjectRiferences.gamaeManager;
            bonusSoundsSource = ObjectRiferences.bonusSoundsSource;

            if(GetBonusType() == BonusType.CLOCK)
            {
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.CLOCK_GLOW, transform, Vector3.zero, 2.5f).SetOrderInLayer(1);
            }
            else if (GetBonusType() == BonusType.STAR)
            {
                CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.GOLDEN_GLOW, transform, Vector3.zero, 2.0f).SetOrderInLayer(1);
            }

            // The delayed Destroy removes the bonus after delay seconds unless a pickup destroys
            // it first.
            Destroy(gameObject, delay);
        }

        void OnTriggerEnter(Collider col)
        {
            // Any collider entering the trigger counts as a pickup; types other than CLOCK and
            // STAR do nothing.
            switch (type)
            {
                case BonusType.CLOCK:
                    // The tap effect is parented to the bonus's parent rather than to the bonus,
                    // so it is not destroyed along with it.
                    CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.TAP_CLOCK, transform.parent, transform.localPosition, 2.5f).SetOrderInLayer(1).Destroy(1.5f);
                    gamaeManager.ClockBonus();
                    bonusSoundsSource.BonusPlaySound("BonusTime");
                    Destroy(gameObject);
                    break;
                case BonusType.STAR:
                    CYTEBEX.HelperEffects.GetEffect(CYTEBEX.HelperEffects.EffectType.TAP_GOLDEN, transform.parent, transform.localPosition, 2.0f).SetOrderInLayer(1).Destroy(1.5f);
                    gamaeManager.StarBonus();
                    bonusSoundsSource.BonusPlaySound("BonusStar");
                    Destroy(gameObject);
                    break;
                default:
                    break;
            }
        }

        public BonusType GetBonusType()
        {
            return type;
        }

        private void OnDestroy()
        {
            switch (type)
            {
                case BonusType.CLOCK:
                    ObjectRiferences.conveyorController.ResetClockInScene();
                    break;
                case BonusType.STAR:
                    ObjectRiferences.conveyorController.ResetStarInScene();
                    break;
            }
        }
    }
}

/*
 * Plays a pop effect when a HUDBehaviour on the same object calls Changed. The target scales to
 * effectScale and back to one, each leg lasting scaleDuration, and an Animator on this object, if
 * any, gets the Changed trigger.
 */
using UnityEngine;

namespace Project.HUD
{
    /// <summary>
    /// HUD-эффекты.
    /// Данный класс отвечает за специальные эффекты, отображаемые в интерфейсе.
    /// </summary>
    public class HUDEffectsBehaviour : MonoBehaviour
    {
        [Header("Effects")]
        [SerializeField]
        private GameObject effectTarget;

        [SerializeField]
        private float scaleDuration = 0.2f;

        [SerializeField]
        private Vector3 effectScale = Vector3.one;

        private Animator _anim;

        private void Awake()
        {
            _anim = GetComponent<Animator>();

            if (effectTarget == null)
            {
                // Without an assigned target, the effect scales this object.
                effectTarget = gameObject;
            }
        }

        public void OnChanged()
        {
            if (effectTarget != null)
            {
                // With the defaults the pop runs 0.2 s out and 0.2 s back; it always ends at scale
                // one.
                LeanTween.scale(effectTarget, effectScale, scaleDuration)
                    .setOnComplete(() => LeanTween.scale(effectTarget, Vector3.one, scaleDuration));
            }

            if (_anim != null)
            {
                _anim.SetTrigger("Changed");
            }
        }
    }
}

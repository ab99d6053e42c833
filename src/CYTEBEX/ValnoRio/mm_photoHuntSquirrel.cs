/*
 * Runs one bonus squirrel in the photo hunt. It keeps a single live instance through a static
 * slot, and a second one destroys itself on Awake. Start hides it at zero scale and shows either
 * the clock or the candy icon with a matching glow. ShowAnimal then parents it to a spot and pops
 * it to full size. A tap grants 5 seconds for a clock or 50 points for candy, plays a sound and
 * the funny animation, and destroys it. An untapped squirrel expires after lifeTime seconds of
 * unpaused play.
 */
namespace CYTEBEX.ValnoRio {
    using System;
    using UnityEngine;

    public class mm_photoHuntSquirrel : mm_basicTapObject {
        private const float SHOW_TIME = 0.1f;
        public bool clock;
        [SerializeField]
        private GameObject candyObj;
        private static mm_photoHuntSquirrel _instance = null;
        [SerializeField]
        private GameObject clockObj;
        [SerializeField]
        private GameObject effectHolder;
        private float _lifeTimer;
        [SerializeField]
        private float lifeTime = 5f;
        [SerializeField]
        private Sprite[] sprites;
        [SerializeField]
        private SpriteRenderer sprite;

        protected override void Awake() {
            base.Awake();
            // The duplicate is destroyed but still runs the rest of its lifecycle for this frame,
            // and OnDestroy's identity check keeps it from clearing the live squirrel's slot.
            if (_instance != null) {
                UnityEngine.Object.Destroy(base.gameObject);
            }
            else {
                _instance = this;
            }
        }

        /// <summary>
        /// Clears the slot so the next squirrel can register, and hides the picture whether the
        /// squirrel was tapped or expired; a duplicate destroyed in Awake leaves both alone.
        /// </summary>
        private void OnDestroy() {
            if (_instance != this) return;
            _instance = null;
            h_photoHuntZenvoto.HidePicture();
        }

        private void SetupSquirrel() {
            this.clockObj.SetActive(this.clock);
            this.candyObj.SetActive(!this.clock);
            if (this.clock) {
                // The glow takes the icon's sorting layer so it draws in the same layer as the
                // icon it surrounds.
                HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, this.effectHolder.transform, Vector3.zero, 70f).SetSortingLayer(this.clockObj.GetComponent<SpriteRenderer>().renderer.sortingLayerName);
            }
            else {
                HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, this.effectHolder.transform, Vector3.zero, 70f).SetSortingLayer(this.candyObj.GetComponent<SpriteRenderer>().renderer.sortingLayerName);
            }
        }

        public void ShowAnimal(mm_squirrelSpot spot) {
            if (spot.squirrelSprite != null) {
                this.sprite.sprite = spot.squirrelSprite;
            }
            else {
                // The integer Range excludes its upper bound, so any sprite index from 0 to Length
                // - 1 can come up.
                this.sprite.sprite = this.sprites[UnityEngine.Random.Range(0, this.sprites.Length)];
            }
            // The spot becomes the parent, so localPosition zero puts the squirrel exactly on the
            // spot.
            base.transform.parent = spot.transform;
            base.transform.localPosition = Vector3.zero;
            // Scale starts at zero so the tween grows it to full size over 0.1 s.
            base.transform.localScale = Vector3.zero;
            LeanTween.scale(base.gameObject, Vector3.one, 0.1f);
        }

        private void Start() {
            base.transform.localScale = Vector3.zero;
            this.SetupSquirrel();
        }

        public override void tapAction() {
            base.tapAction();
            if (this.clock) {
                HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, base.transform.parent, base.transform.localPosition, 150f).Destroy(1.5f);
                mm_basicGameRules.inst.applyTimeChange(5f, base.transform.position);
                // The cast throws InvalidCastException if the active rules object is not
                // mm_PhotohuntGameRules.
                mm_PhotohuntGameRules rules = (mm_PhotohuntGameRules) mm_basicGameRules.inst;
                rules.audio.PlayOneShot(rules.TimeSound);
            }
            else {
                HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, base.transform.parent, base.transform.localPosition, 150f).Destroy(1.5f);
                mm_PhotohuntGameRules rules = (mm_PhotohuntGameRules) mm_basicGameRules.inst;
                rules.audio.PlayOneShot(rules.GoldSound);
                mm_basicGameRules.inst.applyScoreChange(50, base.transform.position);
            }
            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
            // Destroying here runs OnDestroy, which frees the slot and hides the picture.
            UnityEngine.Object.Destroy(base.gameObject);
        }

        private void Update() {
            if (!Project.Gameplay.Paused) {
                this._lifeTimer += Project.Gameplay.Context.Time.DeltaTime;
                // The timer only advances while unpaused, so pauses do not shorten the squirrel's
                // visible time; the check is strictly greater than lifeTime.
                if (this._lifeTimer > this.lifeTime) {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
            }
        }
    }
}

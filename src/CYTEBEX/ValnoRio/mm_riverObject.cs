/*
 * A floating river item. The spawner calls Init right after instantiating it, which picks the
 * sprite, reward and whether contact removes it. Each playing frame it drifts left at the game's
 * current speed and is destroyed once off the left side or once touched, if destroyOnTouch is set.
 * Its first contact with the bear applies the type's effect through the rules object cached in
 * Start: score, time, slowdown or boost, with sound and animation.
 */
using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_riverObject : MonoBehaviour
    {
        public bool destroyOnTouch = true;
        public Sprite[] honey;
        public Sprite[] laundry;
        public Sprite[] obstacle;
        public int reward;
        private mm_riverGameRules _rules;
        public Sprite[] speedBonus;
        public bool touched;
        public TRiverObjectType objectType;
        public Sprite[] time;

        public void Init(TRiverObjectType fType)
        {
            this.objectType = fType;
            SpriteRenderer spriteRenderer = base.GetComponentInChildren<SpriteRenderer>();
            // Laundry skips every branch and is set up at the end; each other handled type returns
            // from its own branch.
            if (fType != TRiverObjectType.laundry)
            {
                if (fType == TRiverObjectType.honey)
                {
                    spriteRenderer.sprite = this.honey[UnityEngine.Random.Range(0, this.honey.Length)];
                    // For honey, reward is score added on contact; for time it is seconds added
                    // through applyTimeChange.
                    this.reward = 50;
                    this.destroyOnTouch = true;
                    HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, base.transform, Vector3.zero, 150f).SetOrderInLayer(-11).SetSortingLayer("ActiveObjects");
                    return;
                }
                if (fType == TRiverObjectType.time)
                {
                    spriteRenderer.sprite = this.time[UnityEngine.Random.Range(0, this.time.Length)];
                    this.reward = 5;
                    this.destroyOnTouch = true;
                    HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, base.transform, Vector3.zero, 140f).SetOrderInLayer(-11).SetSortingLayer("ActiveObjects");
                    return;
                }
                if (fType == TRiverObjectType.obstacle)
                {
                    spriteRenderer.sprite = this.obstacle[UnityEngine.Random.Range(0, this.obstacle.Length)];
                    // Obstacles stay after contact and keep drifting until they leave the screen.
                    this.destroyOnTouch = false;
                    return;
                }
                if (fType != TRiverObjectType.speedBonus)
                {
                    // An unlisted value keeps the prefab's sprite and defaults.
                    return;
                }
                spriteRenderer.sprite = this.speedBonus[UnityEngine.Random.Range(0, this.speedBonus.Length)];
                this.destroyOnTouch = true;
                // Speed bonuses carry no reward; their effect is Accelerate on contact.
                return;
            }
            spriteRenderer.sprite = this.laundry[UnityEngine.Random.Range(0, this.laundry.Length)];
            this.reward = 5;
            this.destroyOnTouch = true;
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            // Only the bear triggers effects; other colliders are ignored.
            if ((col.GetComponent<mm_Bear>() != null))
            {
                // The touched flag lets an obstacle that stays on screen, or a re-entering
                // collider, apply its effect only once.
                if (!this.touched)
                {
                    switch (this.objectType)
                    {
                        case TRiverObjectType.laundry:
                            this._rules.applyScoreChange(this.reward, base.transform.position);
                            // Only laundry advances the AnimalCounter toward its periodic
                            // animation.
                            AnimalCounter.Instance.OneMoreAnimal();
                            this._rules.PlaySound(this._rules.CollectItemSound);
                            break;
                        case TRiverObjectType.time:
                            this._rules.applyTimeChange(this.reward, base.transform.position);
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.PlaySound(this._rules.BonusTime);
                            HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, base.transform.parent, new Vector3(base.transform.position.x - 70f, base.transform.position.y, base.transform.position.z), 130f).Destroy(1.5f);
                            break;
                        case TRiverObjectType.honey:
                            this._rules.applyScoreChange(this.reward, base.transform.position);
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.PlaySound(this._rules.BonusGold);
                            HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, base.transform.parent, new Vector3(base.transform.position.x - 70f, base.transform.position.y, base.transform.position.z), 130f).Destroy(1.5f);
                            break;
                        case TRiverObjectType.obstacle:
                            ZenvotoNewAnimator.Instance.PlaySadAnim();
                            // The slowdown wears off as UpdateSpeedAndPos eases speed back to
                            // normal.
                            this._rules.Decelerate();
                            this._rules.PlaySound(this._rules.ObstacleSound);
                            break;
                        case TRiverObjectType.speedBonus:
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.Accelerate();
                            this._rules.PlaySound(this._rules.NormalToFast);
                            break;
                    }
                }
                // Set after the switch so Update can destroy a destroyOnTouch item on its next
                // frame.
                this.touched = true;
            }
        }

        private void Start()
        {
            this._rules = (mm_riverGameRules)mm_basicGameRules.inst;
        }

        private void Update()
        {
            if ((Project.Gameplay.IsPlaying))
            {
                // Speed times 1024 per second matches a mm_scrollableLayer at z 0 with the default
                // 1024 screenWidth, so items move with that layer; at speed 0.4 that is 409.6
                // units per second.
                base.transform.position += new Vector3(-this._rules.CurrentSpeed * 1024f * Time.deltaTime, 0f, 0f);
                // The left limit mirrors the spawn point, 0.2 viewport widths beyond the opposite
                // edge.
                if (((this.touched && this.destroyOnTouch) || (base.transform.position.x < Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0f, 0f)).x)))
                {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
            }
        }

        public enum TRiverObjectType
        {
            laundry,
            time,
            honey,
            obstacle,
            speedBonus
        }
    }
}

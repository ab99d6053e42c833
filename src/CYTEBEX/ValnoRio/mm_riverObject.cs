using System;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// A single river pickup or obstacle, whose type, sprite and reward are set by Init right after
    /// it is created.
    /// </summary>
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
        public mm_riverObject.TRiverObjectType objectType;
        public Sprite[] time;

        public void Init(mm_riverObject.TRiverObjectType fType)
        {
            this.objectType = fType;
            SpriteRenderer componentInChildren = base.GetComponentInChildren<SpriteRenderer>();
            mm_riverObject.TRiverObjectType type2 = fType;
            // Rewards: honey gives 50 points, time gives 5 seconds, laundry gives 5 points; the
            // speed bonus and the obstacle give no reward.
            if (type2 != mm_riverObject.TRiverObjectType.laundry)
            {
                if (type2 == mm_riverObject.TRiverObjectType.honey)
                {
                    componentInChildren.sprite = this.honey[UnityEngine.Random.Range(0, this.honey.Length)];
                    this.reward = 50;
                    this.destroyOnTouch = true;
                    HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, base.transform, new Vector3(0f, 0f, 0f), 150f).SetOrderInLayer(-11).SetSortingLayer("ActiveObjects");
                    return;
                }
                if (type2 == mm_riverObject.TRiverObjectType.time)
                {
                    componentInChildren.sprite = this.time[UnityEngine.Random.Range(0, this.time.Length)];
                    this.reward = 5;
                    this.destroyOnTouch = true;
                    HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, base.transform, new Vector3(0f, 0f, 0f), 140f).SetOrderInLayer(-11).SetSortingLayer("ActiveObjects");
                    return;
                }
                if (type2 == mm_riverObject.TRiverObjectType.obstacle)
                {
                    componentInChildren.sprite = this.obstacle[UnityEngine.Random.Range(0, this.obstacle.Length)];
                    // Obstacles stay after being hit and scroll off the screen, so they are never
                    // destroyed on contact.
                    this.destroyOnTouch = false;
                    return;
                }
                if (type2 != mm_riverObject.TRiverObjectType.speedBonus)
                {
                    return;
                }
                componentInChildren.sprite = this.speedBonus[UnityEngine.Random.Range(0, this.speedBonus.Length)];
                this.destroyOnTouch = true;
                return;
            }
            componentInChildren.sprite = this.laundry[UnityEngine.Random.Range(0, this.laundry.Length)];
            this.reward = 5;
            this.destroyOnTouch = true;
        }

        /// <summary>
        /// The touched flag makes sure each object gives its effect only once, even if it collides
        /// again.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D col)
        {
            if ((col.GetComponent<mm_Bear>() != null))
            {
                if (!this.touched)
                {
                    switch (this.objectType)
                    {
                        case mm_riverObject.TRiverObjectType.laundry:
                            this._rules.applyScoreChange(this.reward, base.transform.position);
                            AnimalCounter.Instance.OneMoreAnimal();
                            this._rules.PlaySound(this._rules.CollectItemSound);
                            break;
                        case mm_riverObject.TRiverObjectType.time:
                            this._rules.applyTimeChange((float)this.reward, base.transform.position);
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.PlaySound(this._rules.BonusTime);
                            // The burst effect is placed 70 units left of the object so that it
                            // appears ahead of the current flow.
                            HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, base.transform.parent, new Vector3(base.transform.position.x - 70f, base.transform.position.y, base.transform.position.z), 130f).Destroy(1.5f);
                            break;
                        case mm_riverObject.TRiverObjectType.honey:
                            this._rules.applyScoreChange(this.reward, base.transform.position);
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.PlaySound(this._rules.BonusGold);
                            HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, base.transform.parent, new Vector3(base.transform.position.x - 70f, base.transform.position.y, base.transform.position.z), 130f).Destroy(1.5f);
                            break;
                        case mm_riverObject.TRiverObjectType.obstacle:
                            ZenvotoNewAnimator.Instance.PlaySadAnim();
                            this._rules.Decelerate();
                            this._rules.PlaySound(this._rules.ObstacleSound);
                            break;
                        case mm_riverObject.TRiverObjectType.speedBonus:
                            ZenvotoNewAnimator.Instance.PlayFunnyAnim();
                            this._rules.Accelerate();
                            this._rules.PlaySound(this._rules.NormalToFast);
                            break;
                    }
                }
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
                // Speed is given in screen widths of 1024 per second, so a speed of 0.4 moves
                // about 410 pixels each second.
                base.transform.position += new Vector3(-this._rules.CurrentSpeed * 1024f * Time.deltaTime, 0f, 0f);
                if (((this.touched && this.destroyOnTouch) || (base.transform.position.x < Camera.main.ViewportToWorldPoint(new Vector3(-0.2f, 0f, 0f)).x)))
                {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
            }
        }

        /// <summary>
        /// The integer values must match the fType numbers used in
        /// mm_riverGameRules.SpawnRiverObject.
        /// </summary>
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

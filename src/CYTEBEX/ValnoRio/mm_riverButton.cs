/*
 * Up or down lane button for the river game. A tap while unpaused shows the pressed sprite and
 * moves the bear one lane. The sprite switches back after maxReleaseTime of unpaused time.
 */
namespace CYTEBEX.ValnoRio {
    using UnityEngine;

    public class mm_riverButton : mm_basicTapObject {
        public Sprite norm;
        public Sprite press;
        private SpriteRenderer spr;
        public bool up;
        public float releaseTime;
        public float maxReleaseTime = 0.3f;

        public override void tapAction() {
            if (!Project.Gameplay.Paused) {
                base.tapAction();
                this.spr.sprite = this.press;
                this.releaseTime = this.maxReleaseTime;
                mm_riverGameRules rules = (mm_riverGameRules) mm_basicGameRules.inst;
                // up adds one to the lane index and down subtracts one; SwitchLane clamps, so
                // pressing at the last lane only replays the switch sound.
                rules.SwitchLane(rules.lane + (up ? 1 : -1), true);
                IdleCounter.Instance.OnTap();
            }
        }

        private void Start() {
            this.spr = base.GetComponent<SpriteRenderer>();
            this.releaseTime = 0f;
        }

        private void Update() {
            if (!Project.Gameplay.Paused) {
                // The countdown stops while paused, so a pressed sprite stays pressed until play
                // resumes.
                if (this.releaseTime > 0f) {
                    this.releaseTime -= Project.Gameplay.Context.Time.DeltaTime;
                }
                // The sprite comparison avoids reassigning it every idle frame.
                if ((this.releaseTime <= 0f) && (this.spr.sprite != this.norm)) {
                    this.spr.sprite = this.norm;
                }
            }
        }
    }
}

/*
 * Steers the photo viewfinder frame. While an animal is assigned and not already recorded by ID,
 * the frame heads quickly toward it. Otherwise it wanders toward random screen points, picking a
 * new one every half second of gameplay time, and moves slowly. TakePicture swaps in the good or
 * bad frame and enlarges the frame by scaler. Update eases the scale back each frame and restores
 * the normal sprite after timeToReturnNorm seconds. Everything halts while gameplay is paused. The
 * static inst points to the most recently awakened instance.
 */
namespace CYTEBEX.ValnoRio {
    using System;
    using UnityEngine;

    public class mm_viewFinder : MonoBehaviour {
        [SerializeField]
        [HeaderAttribute("Спрайты")]
        private Sprite frame_norm;
        [SerializeField]
        private Sprite frame_good;
        [SerializeField]
        private Sprite frame_bad;
        private int _animalID;
        private Vector3 _initialScale;
        private float _normTimer;
        private float _randomMovingTimer;
        private bool _randomMoving = true;
        private SpriteRenderer _renderer;
        private Vector3 _targetPos = Vector3.zero;
        public mm_photoAnimal animal;
        public static mm_viewFinder inst;
        [SerializeField]
        [HeaderAttribute("Скорость")]
        private float scaler = 1.1f;
        [SerializeField]
        private float scaleSpeed = 50f;
        [SerializeField]
        private float moveSpeed = 50f;
        [HeaderAttribute("Таймеры")]
        [SerializeField]
        private float timeToReturnNorm = 1f;

        private void Awake() {
            inst = this;
            this._renderer = base.GetComponentInChildren<SpriteRenderer>();
        }

        public void scaleViewfinder() {
            // Multiplies the scale captured in Start, so calling it before Start yields a zero
            // scale.
            base.transform.localScale = this._initialScale * this.scaler;
        }

        private void Start() {
            this._initialScale = base.transform.localScale;
        }

        public void TakePicture(bool good) {
            if (good) {
                this._renderer.sprite = this.frame_good;
            }
            else {
                this._renderer.sprite = this.frame_bad;
            }
            this.scaleViewfinder();
            this._normTimer = this.timeToReturnNorm;
        }

        private void Update() {
            if (!Project.Gameplay.Paused) {
                // Unity objects test false once destroyed, so a destroyed animal counts as none.
                if (!this.animal && !this._randomMoving) {
                    this._randomMoving = true;
                }
                if (this.animal) {
                    // A zero ID or an ID different from the animal's sends the frame to the
                    // animal; a matching non-zero ID counts as already handled and the frame
                    // wanders instead.
                    if ((this._animalID != this.animal.GetInstanceID()) || (this._animalID == 0)) {
                        this._randomMoving = false;
                        this._targetPos = this.animal.transform.position;
                    }
                    else {
                        this._randomMoving = true;
                    }
                }
                else {
                    this._animalID = 0;
                    this._randomMoving = true;
                }
                if (this._normTimer > 0f) {
                    // This timer uses Unity's Time.deltaTime, while the movement timers use the
                    // gameplay context time.
                    this._normTimer -= Time.deltaTime;
                    if (this._normTimer <= 0f) {
                        this._renderer.sprite = this.frame_norm;
                    }
                }
                if (this._randomMoving) {
                    this._randomMovingTimer -= Project.Gameplay.Context.Time.DeltaTime;
                    if (this._randomMovingTimer <= 0f) {
                        // Integer Range picks whole numbers from -half to half - 1 of the screen
                        // size; on a 1024 by 768 screen, x falls in -512..511 and y in -384..383.
                        // The z of 50 is not used, since the move below keeps the frame's own z.
                        this._targetPos = new Vector3(UnityEngine.Random.Range(-Screen.width / 2, Screen.width / 2), UnityEngine.Random.Range(-Screen.height / 2, Screen.height / 2), 50f);
                        this._randomMovingTimer = 0.5f;
                    }
                }
                // Lerp clamps its factor, so with scaleSpeed 50 the enlarged frame is almost back
                // to normal within a few frames at 60 fps.
                base.transform.localScale = Vector3.Lerp(base.transform.localScale, this._initialScale, Project.Gameplay.Context.Time.DeltaTime * this.scaleSpeed);
                if (this.animal) {
                    // The chase factor is 200 times deltaTime, which reaches the clamp of 1 at 5
                    // ms frames, so the frame keeps up with the animal.
                    base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(this._targetPos.x, this._targetPos.y, base.transform.position.z), (Project.Gameplay.Context.Time.DeltaTime * this.moveSpeed) * 4f);
                }
                else {
                    // When wandering, the factor is 12.5 times deltaTime, about 0.2 per frame at
                    // 60 fps, so the frame drifts more gently.
                    base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(this._targetPos.x, this._targetPos.y, base.transform.position.z), (Project.Gameplay.Context.Time.DeltaTime * this.moveSpeed) * 0.25f);
                }
            }
        }
    }
}

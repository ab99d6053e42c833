/*
 * Moves the bear vertically toward a lane height set by MoveToLane, easing in each unpaused frame,
 * and freezes its animator while gameplay is paused. x and z are left untouched.
 */
namespace CYTEBEX.ValnoRio {
    using UnityEngine;

    public class mm_Bear : MonoBehaviour {
        private Animator _animator;
        [SerializeField]
        private float changeLaneSpeed = 10f;
        private float _laneTimer;
        private float _targetLaneY;

        private void Awake() {
            this._animator = base.GetComponent<Animator>();
        }

        private void SpeedSounder() {
        }

        private void Start() {
            // Starting at the current height means the bear stays put until a lane is requested.
            this._targetLaneY = base.transform.position.y;
        }

        private void Update() {
            if (!Project.Gameplay.Paused) {
                this._animator.speed = 1f;
                // Lerp clamps its factor to 1, so each frame closes deltaTime * changeLaneSpeed of
                // the gap; at 10 and 0.016 s that is 16 percent.
                base.transform.position = Vector3.Lerp(base.transform.position, new Vector3(base.transform.position.x, this._targetLaneY, base.transform.position.z), Project.Gameplay.Context.Time.DeltaTime * this.changeLaneSpeed);
                this.SpeedSounder();
            }
            else {
                // Speed 0 holds the current animation frame until play resumes.
                this._animator.speed = 0f;
            }
        }

        public void MoveToLane(float laneY) {
            this._targetLaneY = laneY;
        }
    }
}

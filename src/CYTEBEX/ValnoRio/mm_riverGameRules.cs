/*
 * Drives the river minigame. Each gameplay tick eases the bear's speed back toward the normal
 * speed times the difficulty factor and adds speed times time to a travelled distance. It spawns a
 * river object each time that distance passes spawnDistMax beyond the last spawn and scrolls every
 * background layer to the negative distance. Lane changes from swipes, the buttons and
 * MoveUp/MoveDown all pass through SwitchLane, which clamps the index and hands the lane's height
 * to the bear. Two timers force a speed bonus and an obstacle at random intervals. Start must find
 * the bear before SwitchLane is first called.
 */
namespace CYTEBEX.ValnoRio {
    using Games.ZenvotoBerries.Core;
    using TouchScript;
    using UnityEngine;

    public class mm_riverGameRules : mm_basicGameRules {
        private mm_scrollableLayer _backgroundTile;
        private mm_Bear _bear;
        [HeaderAttribute("Скорость")]
        [SerializeField]
        private float minBearSpeed = 0.1f;
        [SerializeField]
        private float normalBearSpeed = 0.4f;
        [SerializeField]
        private float maxBearSpeed = 0.6f;
        [SerializeField]
        private float restoreNormalSpeedTime = 3f;
        public int bonusSpawn;
        public int maxBonusSpawn = 40;
        private float _currentAcceleration;
        private float _currentPos;
        private float _currentSpeed;
        private float _lastSpawnPos;
        private int spawnedItemsCount;
        public AudioClip[] switchLanes;
        public AudioClip[] hitObstacle;
        public AudioClip[] getHoney;
        public AudioClip[] getTime;
        public AudioClip[] getLaundry;
        public AudioClip NormalSwim;
        public AudioClip SlowSwim;
        public AudioClip FastSwim;
        public AudioClip NormalToFast;
        public AudioClip NormalToSlow;
        public AudioClip SlowToNormal;
        public AudioClip FastToNormal;
        public AudioClip BonusTime;
        public AudioClip BonusGold;
        public AudioClip ObstacleSound;
        public AudioClip CollectItemSound;
        /// <summary>
        /// Index into lanes; SwitchLane keeps it between 0 and lanes.Length - 1.
        /// </summary>
        public int lane = 1;
        public float spawnDistMax = 0.5f;
        /// <summary>
        /// -1 means no lane has been used yet, so the first spawn may pick any lane.
        /// </summary>
        public int previousLane = -1;
        /// <summary>
        /// Each timer re-arms itself when it fires in SpawnRiverObject.
        /// </summary>
        private GSP_Timer _speedBonusTimer = new GSP_Timer();
        private GSP_Timer _obstacleTimer = new GSP_Timer();
        private float speedTimeMin = 8f;
        private float speedTimeMax = 10f;
        private float obstacleTimeMin = 11f;
        private float obstacleTimeMax = 13f;
        [HeaderAttribute("Другое")]
        public float[] lanes;
        public float delta;
        public GameObject riverObject;
        public AudioSource SwimSound;

        public float CurrentSpeed {
            get {
                return this._currentSpeed;
            }
        }

        public override void Awake() {
            base.Awake();
            // Starts at the normal speed, which is also the target UpdateSpeedAndPos keeps
            // returning to.
            this._currentSpeed = this.normalBearSpeed * DifficultyParams.speedKoef;
            this._currentPos = 0f;
            // Because the last spawn sits one spacing ahead of zero, the first object appears only
            // after the distance exceeds twice spawnDistMax.
            this._lastSpawnPos = this.spawnDistMax;
        }

        private void HandleTouchesBegan(object sender, TouchEventArgs e) {
            this.delta = 0f;
        }

        private void HandleTouchesEnded(object sender, TouchEventArgs e) {
            // delta sums the drop in y over the gesture, so a swipe whose y fell by more than 10
            // lowers the lane and one that rose by more than 10 raises it; smaller moves are
            // ignored.
            if (Mathf.Abs(this.delta) > 10f) {
                if (this.delta > 10f) {
                    this.lane--;
                }
                if (this.delta < -10f) {
                    this.lane++;
                }
                // lane may briefly leave the valid range here; SwitchLane clamps it back.
                // Cancelled touches share this handler, so they switch lanes too.
                this.SwitchLane(this.lane, true);
            }
        }

        private void HandleTouchesMoved(object sender, TouchEventArgs e) {
            // Only the first touch is tracked; other fingers do not add to delta.
            this.delta += e.Touches[0].PreviousPosition.y - e.Touches[0].Position.y;
        }

        public void MoveDown() {
            this.SwitchLane(this.lane - 1, true);
        }

        public void MoveUp() {
            this.SwitchLane(this.lane + 1, true);
        }

        public override void OnDisable() {
            base.OnDisable();
            // Unsubscribing is skipped when no TouchManager instance is left, while OnEnable
            // subscribes without a check and needs one present.
            if (TouchManager.Instance != null) {
                TouchManager.Instance.TouchesBegan -= this.HandleTouchesBegan;
                TouchManager.Instance.TouchesMoved -= this.HandleTouchesMoved;
                TouchManager.Instance.TouchesEnded -= this.HandleTouchesEnded;
                TouchManager.Instance.TouchesCancelled -= this.HandleTouchesEnded;
            }
        }

        public override void OnEnable() {
            base.OnEnable();
            TouchManager.Instance.TouchesBegan += this.HandleTouchesBegan;
            TouchManager.Instance.TouchesMoved += this.HandleTouchesMoved;
            TouchManager.Instance.TouchesEnded += this.HandleTouchesEnded;
            TouchManager.Instance.TouchesCancelled += this.HandleTouchesEnded;
        }

        public override void gameplay() {
            if (Project.Gameplay.IsPlaying) {
                // Uses Unity's Time.deltaTime rather than the gameplay context time used by
                // mm_Bear.
                float deltaTime = Time.deltaTime;
                this.UpdateSpeedAndPos(deltaTime);
                this.SpawnObjectIfNeeded(deltaTime);
                // Negated so the layers scroll left as the distance grows.
                mm_scrollableLayer.UpdateLayers(-this._currentPos);
            }
        }

        private void UpdateSpeedAndPos(float deltaTime) {
            // SmoothDamp keeps its rate of change in _currentAcceleration between calls and pulls
            // speed back to normal over about restoreNormalSpeedTime seconds, changing by at most
            // 1 per second, so Accelerate and Decelerate are only temporary.
            this._currentSpeed = Mathf.SmoothDamp(this._currentSpeed, this.normalBearSpeed * DifficultyParams.speedKoef, ref this._currentAcceleration, this.restoreNormalSpeedTime, 1f, deltaTime);
            this._currentPos += this._currentSpeed * deltaTime;
        }

        private void SpawnObjectIfNeeded(float deltaTime) {
            // At most one object per tick, and any distance beyond the threshold is dropped
            // because the marker jumps to the current position.
            if ((this._currentPos - this._lastSpawnPos) > this.spawnDistMax) {
                this._lastSpawnPos = this._currentPos;
                this.bonusSpawn++;
                this.SpawnRiverObject();
            }
        }

        public void Accelerate() {
            // The boost is scaled by difficulty, but the slowdown in Decelerate is not.
            this._currentSpeed = this.maxBearSpeed * DifficultyParams.speedKoef;
        }

        public void Decelerate() {
            this._currentSpeed = this.minBearSpeed;
        }

        /// <summary>
        /// Picks the type by index into mm_riverObject.TRiverObjectType (0 laundry, 1 time, 2
        /// honey, 3 obstacle, 4 speed bonus), then a lane that differs from the previous one, and
        /// places the object past the right edge.
        /// </summary>
        private void SpawnRiverObject() {
            this.spawnedItemsCount++;
            mm_ran ran = base.GetComponent<mm_ran>();
            int fType;
            // The 15th item of each cycle is a time bonus and the 25th is honey; random rolls of 3
            // or 4 become laundry so those types only come from the timers.
            if (this.spawnedItemsCount == 15) {
                fType = 1;
            }
            else if (this.spawnedItemsCount == 25) {
                fType = 2;
            }
            else {
                fType = ran.getRandomRange(-1);
                if ((fType == 3) || (fType == 4)) {
                    fType = 0;
                }
            }
            if (this._speedBonusTimer.IfReady()) {
                this._speedBonusTimer.Wait(UnityEngine.Random.Range(this.speedTimeMin, this.speedTimeMax));
                fType = 4;
            }
            // Checked after the speed timer, so when both fire together the obstacle wins and the
            // speed timer's turn is used up.
            if (this._obstacleTimer.IfReady()) {
                this._obstacleTimer.Wait(UnityEngine.Random.Range(this.obstacleTimeMin, this.obstacleTimeMax));
                fType = 3;
            }
            // Random rolls of 1 or 2 off the fixed counts become laundry. A timer firing on count
            // 15 or 25 replaces that bonus.
            if (((fType == 1) && (this.spawnedItemsCount != 15)) || ((fType == 2) && (this.spawnedItemsCount != 25))) {
                fType = 0;
            }
            // Wrapping at 25 repeats the pattern: a time bonus at the 15th and honey at the 25th
            // of every 25 spawns.
            if (this.spawnedItemsCount == 25) {
                this.spawnedItemsCount = 0;
            }
            int index = UnityEngine.Random.Range(0, this.lanes.Length);
            if (index == this.previousLane) {
                // A repeat is nudged one lane up or down and wrapped; with 3 lanes and previous 2,
                // a step to 3 wraps to 0.
                index += UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
            }
            if (index < 0) {
                index = this.lanes.Length - 1;
            }
            if (index > (this.lanes.Length - 1)) {
                index = 0;
            }
            this.previousLane = index;
            Transform spawned = UnityEngine.Object.Instantiate(this.riverObject).transform;
            // Spawned just past the right edge of the screen, a fifth of its width out; objects then
            // move left in mm_riverObject.
            spawned.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(1.2f, 0f, 0f)).x, this.lanes[index], 0f);
            // The int is cast straight to the enum, so the numbers above must stay in step with
            // its member order.
            spawned.GetComponent<mm_riverObject>().Init((mm_riverObject.TRiverObjectType) fType);
        }

        public void SwitchLane(int flane, bool useSound = true) {
            // With 3 lanes, a request for 5 becomes 2 and a request for -1 becomes 0.
            this.lane = Mathf.Clamp(flane, 0, this.lanes.Length - 1);
            this._bear.MoveToLane(this.lanes[this.lane]);
            if (useSound) {
                this.PlayOneOfSounds(this.switchLanes);
            }
        }

        public override void Start() {
            base.Start();
            // Both timers get their first random wait here, so forced items start 8 to 10 and 11
            // to 13 seconds in.
            this._speedBonusTimer.Wait(UnityEngine.Random.Range(this.speedTimeMin, this.speedTimeMax));
            this._obstacleTimer.Wait(UnityEngine.Random.Range(this.obstacleTimeMin, this.obstacleTimeMax));
            this._bear = UnityEngine.Object.FindObjectOfType<mm_Bear>();
            // Places the bear on the starting lane silently; _bear must already be found.
            this.SwitchLane(this.lane, false);
        }

        /// <summary>
        /// Re-arms the timers and clears spawn state; spawnedItemsCount, lane and the travelled
        /// distance keep their values.
        /// </summary>
        public override void reset() {
            base.reset();
            this._speedBonusTimer.Wait(UnityEngine.Random.Range(this.speedTimeMin, this.speedTimeMax));
            this._obstacleTimer.Wait(UnityEngine.Random.Range(this.obstacleTimeMin, this.obstacleTimeMax));
            // With the marker at 0 and the distance kept, the next tick spawns an object if the
            // distance already exceeds spawnDistMax.
            this._lastSpawnPos = 0f;
            this.bonusSpawn = 0;
            this.previousLane = -1;
        }
    }
}

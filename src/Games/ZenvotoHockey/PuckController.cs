/*
 * Drives one puck or snowball on the rink. It glides toward a target set by MoveTo and bounces off
 * walls by reflecting its remaining path. Once activated, it waits for one tap that sends it
 * toward the tapped point. It joins the Gameplay loop in Start and leaves it when disabled. At a
 * new round, a puck that was activated or marked created destroys itself on the next Update, and
 * OnDestroy reports the removal to the game manager.
 */
using UnityEngine;
using Project;

namespace Games.ZenvotoHockey
{
    public class PuckController : MonoBehaviour, IGameplayElement
    {
        public TypeObject typeObject;
        public enum TypeObject { DEFAULT, PUCK, SNOWBALL, GOLD_PUCK }
        /// <summary>
        /// Set from outside through SetIfActivate; only an activated puck listens for taps and runs
        /// the inaction timer.
        /// </summary>
        private bool ifActivate;
        public delegate void PuckAction();
        /// <summary>
        /// Raised from GameUpdate each time the inaction time passes without a tap.
        /// </summary>
        public event PuckAction Inaction;
        private float speed;
        /// <summary>
        /// speed is the speed of the current MoveTo, while speedMove is the configured puck speed
        /// used for taps and bounces.
        /// </summary>
        private float speedMove;
        private Vector3 targetPosition;
        private bool move;
        private Transform thisTransform;
        private GamaeManager gamaeManager;
        private Settings settings;
        /// <summary>
        /// Set after the one accepted tap; it stops further tap and inaction handling until
        /// GameStart clears it.
        /// </summary>
        private bool ifTap;
        private float timeStartActivate;
        private float inactionTime = 5.0f;
        private bool setTime;
        /// <summary>
        /// Set by GameStart for a puck left over from the previous round; Update then destroys the
        /// object.
        /// </summary>
        private bool replay;
        private AudioSource audioSource;
        private SoundController soundController;
        private PenguinController penguinController;
        private bool puckIsCreated;

        private void Awake()
        {
            thisTransform = transform;
            audioSource = this.GetComponent<AudioSource>();
        }

        // Use this for initialization
        void Start()
        {
            puckIsCreated = false;
            soundController = ObjectRiferences.soundController;
            penguinController = ObjectRiferences.penguinController;
            replay = false;
            Gameplay.AddElement(this);
            gamaeManager = ObjectRiferences.gamaeManager;
            settings = ObjectRiferences.settings;
            speedMove = settings.GetPuckSettings().speed;
        }

        void Update()
        {
            if (replay)
            {
                replay = false;
                Destroy(gameObject);
            }
        }

        #region IGameplayElement implementation

        public void GameStart(IGameplayContext context)
        {
            // Only pucks that were activated or marked created are removed at a new round; the
            // others are just reset.
            if(GetIfActivate() || puckIsCreated)
            {
                if(!replay)
                {
                    replay = true;
                }
            }
            setTime = false;
            ifTap = false;
            SetIfActivate(false);
        }

        public void SetPuckIsCreated()
        {
            puckIsCreated = true;
        }

        public void GameUpdate(IGameplayContext context)
        {
            if (gamaeManager == null || !gamaeManager.GetStateGame().Equals(StateGame.GAME))
            {
                return;
            }

            // Две проверки для плавного перемещения. Первая на начальный момент выпуска новой шайбы, вторая на перемещение если перемещение происходит. 
            if (move && !GetIfActivate())
            {
                // A puck that is not activated moves to its target and stops once it reaches it
                // exactly.
                thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, targetPosition, speed * Time.deltaTime);
                    
                if (thisTransform.localPosition == targetPosition)
                {
                    move = false;
                }
            }

            // An activated puck keeps moving without the arrival check; only OnCollisionEnter
            // clears move for it.
            if (move && GetIfActivate())
            {
                thisTransform.localPosition = Vector3.MoveTowards(thisTransform.localPosition, targetPosition, speed * Time.deltaTime);
            }

            // Tap and inaction handling apply only to an activated puck that has not been tapped
            // yet.
            if (!GetIfActivate() || ifTap)
            {
                return;
            }

            // Засекаю таймер если шайба существует и за это время она не была задета
            if (!setTime)
            {
                setTime = true;
                timeStartActivate = Time.time;
            }

            // With inactionTime 5, a timer started at t=10 fires after t=15. Clearing setTime
            // restarts the count from the current time on the next frame, so the event repeats
            // until a tap.
            if (inactionTime + timeStartActivate < Time.time)
            {
                if (Inaction != null)
                {
                    Inaction();
                }
                ObjectRiferences.zenvotoAnimationController.PlayIdle();
                timeStartActivate += inactionTime;
                setTime = false;
            }
            
            // A tap counts only on the frame the primary button goes down, while playing, and
            // while the conveyor holds a puck clone.
            if (Input.GetMouseButtonDown(0) && Gameplay.IsPlaying && ObjectRiferences.conveyorController.GetPuckClone() != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f))
                {
                    // Raycast hits with x below 0, or inside the box x 7..8 and y 3.6..4.6, are
                    // ignored; these are world coordinates of the hit point.
                    if(hit.point.x < 0 || (hit.point.x > 7 && hit.point.x < 8 && hit.point.y > 3.6f && hit.point.y < 4.6f))
                    {
                        return;
                    }
                    ObjectRiferences.conveyorController.ResetPuckClone();
                    soundController.SoundPlay(audioSource, "PuckMove");
                    ObjectRiferences.zenvotoAnimationController.PlayKick();
                    ObjectRiferences.bonusSoundsSource.BonusPlaySound("KickThePuck");
                    // The target takes the hit point's x and y with the puck's world z; MoveTo
                    // then converts it because the puck is activated.
                    targetPosition = hit.point;
                    targetPosition.z = thisTransform.position.z;
                    MoveTo(targetPosition, speedMove, GetIfActivate());
                    ifTap = true;
                }
            }
            
        }

            
        public void GameFinish(IGameplayContext context)
        {

        }

        void OnCollisionEnter(Collision collision)
        {
            // Any collision stops the current move; a snowball is then destroyed, while a puck
            // bounces.
            move = false;
            if (typeObject.Equals(TypeObject.SNOWBALL))
            {
                // A snowball hitting anything other than the penguin resets the penguin's hit
                // count.
                if(collision.gameObject.GetComponent<PenguinController>() == null)
                {
                    penguinController.SetCountHitSnowBall(0);
                }
                ObjectRiferences.wallsSoundController.WallsPlaySound("SnowballHitsWall");
                Destroy(gameObject);
            }
            else
            {
                ObjectRiferences.wallsSoundController.WallsPlaySound("PuckHitsWall");
                ContactPoint contact = collision.contacts[0];
                // Reflects the rest of the puck's way about the contact normal, so it goes on from
                // the wall in the mirrored direction.
                Vector3 reflectDir = Vector3.Reflect(targetPosition - thisTransform.localPosition, contact.normal);
                // The bounce passes the local target as is, with no world-to-local conversion.
                MoveTo(thisTransform.localPosition + reflectDir, speedMove);
            }
            
        }
        #endregion

        public void MoveTo( Vector3 target, float speed = 1, bool InverseTransformPoint = false)
        {
            // With the flag set, the point is shifted 2.5 along x and scaled by 200 before
            // InverseTransformPoint, so a tap at x=1, y=2 becomes (700, 400, …) first. z is then
            // replaced by the current local z, which keeps the movement in the puck's plane.
            targetPosition = InverseTransformPoint ? 
            transform.InverseTransformPoint((target + Vector3.right * 2.5f) * 200) : 
            target;

            targetPosition.z = thisTransform.localPosition.z;
            this.speed = speed;
            move = true;
        }

        public bool GetIfActivate()
        {
            return ifActivate;
        }

        public void SetIfActivate( bool value )
        {
            ifActivate = value;
        }

        public TypeObject GetTypeObject()
        {
            return typeObject;
        }

        void OnDisable()
        {
            Gameplay.RemoveElement(this);
        }

        void OnDestroy()
        {
            // Every destroyed puck reports to the game manager, including ones removed at round
            // start.
            gamaeManager.PuckRemoved();
        }
    }
}

/*
 * Moves a penguin back and forth along its local y axis between two inspector-set points, speeding
 * up after each leg, and reacts to snowballs and pucks. It registers itself in a shared reference
 * holder so pucks can reach it. It runs only through the Gameplay element calls, which it joins
 * while enabled. Consecutive snowball hits count up to three: the first two score the base value,
 * and the third scores five times that and freezes the penguin for five seconds with its collider
 * as a trigger. A snowball that misses resets the count.
 */
using UnityEngine;
using Project;
using Project.Avatars.Zenvoto;

namespace Games.ZenvotoHockey
{
    /// <summary>
    /// Класс управления пингвином
    /// </summary>
    public class PenguinController : MonoBehaviour, IGameplayElement
    {
        // Скорость пингвина
        [SerializeField] private float speed;
        // Точка назначения пингвина
        private Vector3 target;
        // Pointtransform пингвина
        private Transform penguinTransform;
        // Интервал паузы между движениями
        private float wait;
        // Время начала паузы
        private float time;
        // Есть ли пауза в движении
        private bool ifWait;
        // точки мезаду которыми будет двигаться пингвин
        [SerializeField] private float pointA = -200;
        /// <summary>
        /// Both points are compared exactly against localPosition.y, so a leg turns around only
        /// when MoveTowards lands on the point.
        /// </summary>
        [SerializeField] private float pointB = 200;
        // Коллайдер
        private BoxCollider penguinCollider;
        // На сколько будет прибавленна скорость после каждувго движения пингвина
        [SerializeField] private float addSpeed = 10;
        // Game manager
        private GamaeManager gamaeManager;
        // Аниматор
        private Animator penguinAnimator;
        private AudioSource audioSource;
        private SoundController soundController;
        private GameSettings settings;

        public delegate void PenguinEvents();

        // Счетчик ударов по пингвину в моменте
        private int countHit = 0;

        private void Awake()
        {
            // Registered in Awake so components reading ObjectRiferences.penguinController in
            // their own Start find it.
            ObjectRiferences.penguinController = this;
            audioSource = this.GetComponent<AudioSource>();
            penguinAnimator = this.GetComponent<Animator>();
        }

        // Use this for initialization
        void Start()
        {
            ObjectRiferences.penguinController = this;
            settings = ObjectRiferences.settings.GetGameSettings();
            soundController = ObjectRiferences.soundController;
            penguinTransform = transform;
            gamaeManager = ObjectRiferences.gamaeManager;
            penguinCollider = this.GetComponent<BoxCollider>();
            // The first leg heads for pointA along local y, keeping the current x and z.
            target = new Vector3(penguinTransform.localPosition.x, pointA, penguinTransform.localPosition.z);
        }

        void OnEnable()
        {
            // Gameplay drives GameStart, GameUpdate and GameFinish only while this component is
            // enabled.
            Gameplay.AddElement(this);
        }

        void OnDisable()
        {
            Gameplay.RemoveElement(this);
        }

        void OnTriggerEnter(Collider col)
        {
            var collisionObject = col.gameObject.GetComponent <PuckController>();
            // While the penguin waits after a third hit its collider is a trigger, so snowballs
            // arrive here instead of in OnCollisionEnter. They still score and are destroyed here.
            if(collisionObject.GetTypeObject().Equals(PuckController.TypeObject.SNOWBALL))
            {
                Hit();
                ObjectRiferences.gamaeManager.AddChangeSavedScore();
                Destroy(col.gameObject);
            }
        }

        void OnCollisionEnter(Collision col)
        {
            var collisionObject = col.gameObject.GetComponent<PuckController>();
            // In normal movement the collider is solid. A snowball scores a hit and is destroyed
            // by its own collision handler, while a regular or gold puck only plays the kick
            // animation and sound.
            if (collisionObject.GetTypeObject().Equals(PuckController.TypeObject.SNOWBALL))
            {
                Hit();
                ObjectRiferences.gamaeManager.AddChangeSavedScore();
            }
            else if (collisionObject.GetTypeObject().Equals(PuckController.TypeObject.PUCK) || collisionObject.GetTypeObject().Equals(PuckController.TypeObject.GOLD_PUCK))
            {
                if (penguinAnimator != null)
                {
                    penguinAnimator.SetTrigger("kick");
                    soundController.SoundPlay(audioSource, "KickThePuck");
                }
            }
        }

        /// <summary>
        /// интервал ожидания бездеятельности
        /// </summary>
        /// <param name="waitTime"></param>
        private void Wait(float waitTime)
        {
            // Movement resumes once Time.time passes time + wait; for that span the collider acts
            // as a trigger.
            wait = waitTime;
            time = Time.time;
            ifWait = true;
            EnablePenguinCollider(true);
        }

        /// <summary>
        /// Enable trigger to box collider
        /// </summary>
        /// <param name="enable"></param>
        private void EnablePenguinCollider(bool enable)
        {
            penguinCollider.isTrigger = enable;
        }

        public void SetCountHitSnowBall(int value)
        {
            countHit = value;
        }

        public bool GetIfWait()
        {
            return ifWait;
        }

        #region IGameplayElement implementation

        public void GameStart(IGameplayContext context)
        {
            // Each round restarts at speed 100, replacing the inspector value, with the hit count
            // cleared.
            speed = 100;
            countHit = 0;
        }

        public void GameUpdate(IGameplayContext context)
        {
            if (!gamaeManager.GetStateGame().Equals(StateGame.GAME) || Gameplay.Paused)
            {
                return;
            }

            // Before any Wait call, wait and time are both 0, so this never blocks. After Wait(5)
            // at t=12, it blocks until t=17.
            if (wait + time > Time.time)
            {
                return;
            }

            if (ifWait)
            {
                ifWait = false;
            }
            
            // The collider becomes solid again after the wait, so hits go back to
            // OnCollisionEnter.
            if (penguinCollider.isTrigger)
            {
                EnablePenguinCollider(false);
            }

            // On arrival at either end, the target flips to the other end and speed grows by
            // addSpeed. Between the ends, the current target is kept.
            if (penguinTransform.localPosition.y.Equals(pointA))
            {
                target = new Vector3(penguinTransform.localPosition.x, pointB, penguinTransform.localPosition.z);
                AddSpeed(addSpeed);
            }
            else if (penguinTransform.localPosition.y.Equals(pointB))
            {
                target = new Vector3(penguinTransform.localPosition.x, pointA, penguinTransform.localPosition.z);
                AddSpeed(addSpeed);
            }
            // MoveTowards never overshoots and returns the target exactly on the final step, which
            // the equality checks above rely on.
            penguinTransform.localPosition = Vector3.MoveTowards(penguinTransform.localPosition, target, speed * Time.deltaTime);
        }

        public void GameFinish(IGameplayContext context)
        {

        }

        #endregion

        // Добавить скорость за каждый пройденный отрезок
        private void AddSpeed(float value)
        {
            // Speed stops growing once it is 500 or more. Starting at 100 with addSpeed 10, it
            // reaches 500 after 40 legs.
            if (speed >= 500)
            {
                return;
            }
            speed += value;
        }

        // Пингвин ударили
        private void Hit()
        {
            // With scoreValue 10, three hits in a row give 10, 10 and then 50, after which the
            // count restarts from 0.
            countHit += 1;
            HitSound(countHit);

            if (countHit >= 3)
            {
                gamaeManager.AddScore(settings.scoreValue * 5);
                Wait(5);
                countHit = 0;
            }
            else
            {
                gamaeManager.AddScore(settings.scoreValue);
            }
        }

        /// <summary>
        /// Picks the sound and animation trigger by hit number; any count above 3 reuses the third.
        /// </summary>
        private void HitSound(int count)
        {
            switch (count)
            {
                case 1:
                    soundController.SoundPlay(audioSource, "HitThePenguin_01");
                    penguinAnimator.SetTrigger("hit_01");
                    break;
                case 2:
                    soundController.SoundPlay(audioSource, "HitThePenguin_02");
                    penguinAnimator.SetTrigger("hit_02");
                    break;
                case 3:
                    soundController.SoundPlay(audioSource, "HitThePenguin_03");
                    penguinAnimator.SetTrigger("hit_03");
                    break;
                default:
                    soundController.SoundPlay(audioSource, "HitThePenguin_03");
                    penguinAnimator.SetTrigger("hit_03");
                    break;
            }
        }

        /// <summary>
        /// Positions are in the parent's local space, the same space the movement uses.
        /// </summary>
        public Vector3 GetPosition()
        {
            return penguinTransform.localPosition;
        }

        public void SetPosition(Vector3 position)
        {
            penguinTransform.localPosition = position;
        }
    }
}

/*
 * Base game rules that plug into the shared Project.Gameplay loop. OnEnable registers the
 * component as a gameplay element and as a GameEvent listener, and the loop calls GameStart,
 * GameUpdate and GameFinish. Start shows a tutorial object until the first touch and then runs the
 * gameplay. Subclasses fill in initialize, gameplay and finalize, while the base keeps gameTimer,
 * starts the game clock and stores the best score in PlayerPrefs.
 */
using Project;
using Project.Events;
using UnityEngine;
using System.Collections;

namespace CYTEBEX.ValnoRio
{

    public class mm_basicGameRules : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        void IGameplayElement.GameStart(IGameplayContext cont)
        {
            // initialize runs only on the first GameStart; later starts only zero gameTimer.
            if (!initialized)
            {
                initialize();
                initialized = true;
            }

            gameTimer = 0;
        }

        void IGameplayElement.GameUpdate(IGameplayContext cont)
        {
            // Once the score is above zero, a clock that is stopped but not yet over is started
            // again.
            if (cont.Score > 0 && !cont.Time.IsOver && cont.Time.Stopped)
            {
                cont.Time.Start();
            }

            // gameTimer sums the context clock's delta since GameStart; the butterfly rules use it
            // to make squads larger over time.
            gameTimer += cont.Time.DeltaTime;
            gameplay();
        }

        void IGameplayElement.GameFinish(IGameplayContext context)
        {
            finalize();

            // The best score is kept under prefsScoreString and is overwritten only by a strictly
            // higher score, e.g. 12 replaces a stored 10 but 10 does not.
            int bestScore = PlayerPrefs.GetInt(prefsScoreString, 0);
            if (score > bestScore)
            {
                PlayerPrefs.SetInt(prefsScoreString, score);
            }
        }

        void IEventListener<GameEvent>.HandleEvent(GameEvent e)
        {
            if (e.Special == GameEvent.STARTED)
            {
                Gameplay.Context.Time.Start();
            }
        }

        public virtual float timeMax { get { return Gameplay.Context.Game.timeLimit; } }

        public float timeLeft { get { return Gameplay.Context.Time.TimerValue; } }

        public float timeElapsed { get { return Gameplay.Context.Time.Value; } }
        
        public int score { get { return Gameplay.Context.Score; } }
        
        public static mm_basicGameRules inst;
        public string prefsScoreString = "bestScore";
        
        public float gameTimer;

        public float actionTimer = 0.5f;

        public bool initialized;
        public GameObject tutorialObject;

        private DifficultyParameters _difficultyParams = new DifficultyParameters();
        public DifficultyParameters DifficultyParams
        {
            get { return _difficultyParams;}
        }

        // Use this for initialization
        public virtual void Awake()
        {
            // The first enabled instance becomes inst, and later ones leave it unchanged.
            if (enabled && inst == null)
            inst = this;
        
            // Without a context, a test context is installed so the rules can still run.
            if (Project.Gameplay.Context == null)
            {
                Project.Gameplay.Init(new Project.Examples.TestContext());
            }
            _difficultyParams = Project.Gameplay.GetDifficultyParameters();
        }

        public virtual void Start()
        {
            StartCoroutine(startGameRules());
        }

        public IEnumerator startGameRules()
        {
            tutorialObject.SetActive(true);
            // Waits one frame at a time until the touch manager reports a touch.
            while (TouchScript.TouchManager.Instance.NumberOfTouches <= 0)
                yield return 0;
            tutorialObject.SetActive(false);

            Project.Gameplay.Run();
            yield return null;
        }

        public virtual void reset()
        {
            Project.Gameplay.Restart();
        }

        public virtual void finalize()
        {
        }

        public virtual void initialize()
        {
        }

        /// <summary>
        /// Extends the time limit by ftime and restarts the clock. The resource TimerValue+5 is
        /// spawned for a positive change, and TimerValue-5 otherwise.
        /// </summary>
        public void applyTimeChange(float ftime, Vector3 fpos)
        {
            Project.Gameplay.Context.Time.AddLimit(ftime);
            Project.Gameplay.Context.Time.Start();
            GameObject tmp;
            if (ftime > 0)
                tmp = Resources.Load<GameObject>("TimerValue+5");
            else
                tmp = Resources.Load<GameObject>("TimerValue-5");
            Instantiate(tmp, fpos, Quaternion.identity);
        }


        /// <summary>
        /// Adds fscore and spawns a ScoreValue prefab whose text reads a plus sign and the amount,
        /// e.g. +3.
        /// </summary>
        public void applyScoreChange(int fscore, Vector3 fpos)
        {
            Project.Gameplay.Context.AddScore(fscore);
            GameObject tmp = Resources.Load<GameObject>("ScoreValue");
            tmp = Instantiate(tmp, fpos, Quaternion.identity);
            tmp.GetComponent<mm_screenMessage>().text = "+" + fscore;
            
        }

        public virtual void gameplay()
        {
        }

        public virtual void OnEnable()
        {
            Project.Gameplay.AddElement(this);
            Notification<GameEvent>.AddListener(this);
        }

        /// <summary>
        /// Undoes the OnEnable registration in the reverse order.
        /// </summary>
        public virtual void OnDisable()
        {
            Notification<GameEvent>.RemoveListener(this);
            Project.Gameplay.RemoveElement(this);
        }

        public void PlaySound(AudioClip clip)
        {
            if (clip == null) return;

            audio.PlayOneShot(clip);
        }

        public void PlayOneOfSounds(AudioClip[] clips)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1
            // can be picked.
            audio.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
    }
}

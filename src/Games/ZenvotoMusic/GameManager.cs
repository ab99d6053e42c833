/*
 * Runs a four-lane tap-to-the-beat round through a state machine of TUTORIAL, READINESS, GAME and
 * PAUSE states, which GameUpdate advances each frame. GameStart resets the counters and picks a
 * mode from the recordTiming preference. In play mode it loads lane/time pairs from timing.txt, or
 * parses timingData if that fails, and spawns notes on that schedule. In recording mode nothing
 * spawns, and every missed tap is logged as a lane and the current scheduleTime. Game() leads to
 * the tutorial or to a three-second countdown, and the countdown's timeout event sets GAME and
 * starts the gameplay clock and music. Pause and resume arrive as GameEvent notifications, and
 * once the gameplay reports finished, Update stops the music and writes any recording.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYTEBEX;
using Project;
using Project.Events;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Games.ZenvotoMusic
{
    public class GameManager : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
    {
        /// <summary>
        /// Fallback schedule text, parsed by FileHandler.CopyDataFromStringToList only when
        /// timing.txt can't be loaded.
        /// </summary>
        public string timingData;

        /// <summary>
        /// Per-lane lead time, indexed by lane number minus one and subtracted from each listed
        /// time to get the spawn moment on the scheduleTime clock.
        /// </summary>
        public float[] timePath;

        public delegate void TimerAction();
        /// <summary>
        /// Raised when the READINESS countdown reaches zero, or at once when there is no countdown
        /// text or visible canvas.
        /// </summary>
        public event TimerAction ScreenTimer_OnTimeOut;
        /// <summary>
        /// Raised from Timer on any GAME frame where the gameplay clock reads exactly 0.
        /// </summary>
        public event TimerAction Timer_OnTimeOut;

        /// <summary>
        /// Regular note prefabs indexed by lane number minus one; note[0] is also the initial
        /// _instObject.
        /// </summary>
        public GameObject[] note;

        /// <summary>
        /// Per-lane gold prefabs, used for the one spawn that follows every fifth successful tap.
        /// </summary>
        public GameObject[] goldNote;

        /// <summary>
        /// Spawned in place of a lane note after every 20th spawn; hitting it adds _additionalTime
        /// seconds to the clock limit.
        /// </summary>
        public GameObject alarm;

        /// <summary>
        /// Listed times, parallel to linesList: entry i is due at timingList[i] on lane
        /// linesList[i].
        /// </summary>
        private List<float> timingList = new List<float>();

        public Transform parrent;

        /// <summary>
        /// Points for a regular hit; a gold hit is worth five times this.
        /// </summary>
        public int scoreValue = 1;

        /// <summary>
        /// 1-based lane numbers; every use subtracts one before indexing timePath, note, goldNote,
        /// spawns and targets.
        /// </summary>
        private List<int> linesList = new List<int>();

        /// <summary>
        /// Seconds left in the READINESS countdown; both ScreenTimer_Interrupt and the timeout
        /// listener put it back to 3.
        /// </summary>
        private float screenTimer = 3f;

        public GameObject roads;

        public GameObject tutorial;

        public SkeletonAnimation skeletonAnimation;

        public Text timerText, screenTimerText, scoreText, comboText;

        public GameObject pausePanel;

        /// <summary>
        /// Spawn and target local positions for each lane, indexed by lane number minus one.
        /// </summary>
        public Transform[] spawns;

        public Transform[] targets;

        /// <summary>
        /// Hit zones read by the four button listeners; index 0 serves lane 1.
        /// </summary>
        public CollidersController[] colliders;

        public Button[] btn;

        public Button pauseBtn, tutorialBtn;

        public GameObject canvasInterface;
        
        public Game game;
 

        /// <summary>
        /// Stays false until the tutorial is dismissed in the current round, and while false Game()
        /// shows the tutorial instead of the countdown.
        /// </summary>
        private bool _tutorialShow;

        private int _additionalTime = 5;

        private GameObject _instObject;

        private StateGame _stateGame;

        private Animator _roadsAnimator, _comboTextAnimator;

        /// <summary>
        /// Counts spawns; at 20 it arms alarmActive and starts over.
        /// </summary>
        private int _alarmNoteCount;

        /// <summary>
        /// Counts hits; at 5 it arms goldNoteActive and starts over.
        /// </summary>
        private int _goldNoteSuccess;

        /// <summary>
        /// Consecutive hits; a miss clears it, and reaching 10 awards a combo.
        /// </summary>
        private int _comboCounter;

        /// <summary>
        /// Total hits in the round, cleared only by GameStart.
        /// </summary>
        private int _successfully;

        /// <summary>
        /// Recorded misses: lane number and scheduleTime at the moment of a tap outside the zone,
        /// written to timing.txt when a recording round finishes.
        /// </summary>
        private List<int> _writeLines = new List<int>();

        /// <summary>
        /// Parallel to _writeLines, one entry per miss.
        /// </summary>
        private List<float> _writeTime = new List<float>();

        private Animator _animator01, _animator02, _animator03, _animator04;

        /// <summary>
        /// Set by GameStart from the recordTiming preference; while true, GAME frames run the clock
        /// but spawn nothing.
        /// </summary>
        private bool _recordTiming;

        private void Awake()
        {
            // Published here so NoteController instances can read the game state through
            // ObjectRefernces.
            ObjectRefernces.gameManager = this;
        }

        private void Start()
        {
            ScreenTimer_OnTimeOut += ScreenTimer_TimeOutListener;
            Timer_OnTimeOut += Timer_OnTimeOutListener;
            
            // Makes play mode (0) the stored default.
            if (!PlayerPrefs.HasKey("recordTiming"))
                PlayerPrefs.SetInt("recordTiming", 0);

            if (null != pausePanel)
                pausePanel.SetActive(false);

            if (null != roads)
                _roadsAnimator = roads.GetComponent<Animator>();

            // comboText and btn[0] to btn[3] are used without null checks, so all must be
            // assigned.
            _comboTextAnimator = comboText.GetComponent<Animator>();
            _animator01 = btn[0].GetComponent<Animator>();
            _animator02 = btn[1].GetComponent<Animator>();
            _animator03 = btn[2].GetComponent<Animator>();
            _animator04 = btn[3].GetComponent<Animator>();

            // A TestContext is created only when no context exists, so a context set up elsewhere
            // is kept.
            if (Project.Gameplay.Context == null) Project.Gameplay.Init(new Project.Examples.TestContext());
            Project.Gameplay.Run();
        }

        public void HandleEvent(GameEvent e)
        {
            // RESUME goes through Game(), so play comes back by way of the tutorial or the
            // countdown rather than straight into GAME.
            if (e.Special == GameEvent.PAUSED)
            {
               Pause();
            } 
            else if (e.Special == GameEvent.RESUME)
            {
                Game();
            }
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable so a disabled manager stops getting gameplay
            // calls and events.
            Project.Gameplay.AddElement(this);
            Notification<GameEvent>.AddListener(this);
        }

        private void OnDisable()
        {
            Project.Gameplay.RemoveElement(this);
            Notification<GameEvent>.RemoveListener(this);
        }


        private bool GetRecordTiming()
        {
            return _recordTiming;
        }

        private void SetStateGame(StateGame state)
        {
            _stateGame = state;
        }

        public StateGame GetStateGame()
        {
            return _stateGame;
        }

        public float GetScheduleTime()
        {
            return scheduleTime;
        }

        private void Timer(Text textTime)
        {
            // scheduleTime is the schedule clock; it advances only while the GAME state runs, so
            // pauses do not shift note timing.
            scheduleTime += Time.deltaTime;

            // Exact float comparison, so the event fires only on frames where TimerValue is
            // exactly 0.
            if (Project.Gameplay.Context.Time.TimerValue.Equals(0f))
                if (Timer_OnTimeOut != null)
                    Timer_OnTimeOut();

            if (textTime == null || !textTime.IsActive())
                return;

            textTime.text = string.Format("{0:F2}", Project.Gameplay.Context.Time.TimerValue);

            var seconds = Mathf.RoundToInt(Project.Gameplay.Context.Time.TimerValue);

            // Rounded seconds 5 down to 0 alternate red and white, which makes the label blink;
            // for example 2.6 rounds to 3 and shows red, while values above 5 keep the last color.
            switch (seconds)
            {
                case 0:
                    textTime.color = Color.white;
                    break;
                case 1:
                    textTime.color = Color.red;
                    break;
                case 2:
                    textTime.color = Color.white;
                    break;
                case 3:
                    textTime.color = Color.red;
                    break;
                case 4:
                    textTime.color = Color.white;
                    break;
                case 5:
                    textTime.color = Color.red;
                    break;
            }
        }

        private void ScreenTimer(Text textTime)
        {
            // Without countdown text or a visible canvas, the countdown is skipped and GAME starts
            // on this frame.
            if (textTime == null || canvasInterface == null || !canvasInterface.activeSelf)
            {
                if (ScreenTimer_OnTimeOut != null)
                    ScreenTimer_OnTimeOut();
                return;
            }

            if (!textTime.IsActive())
                textTime.gameObject.SetActive(true);

            // Steps run in this order: clamp, fire at zero, then count down. From 0.01 the timer
            // drops below zero and shows "0", and the next frame clamps it and fires; the listener
            // puts it back to 3 and leaves READINESS, so it fires once.
            if (screenTimer <= 0f)
                screenTimer = 0f;

            if (screenTimer == 0f)
                if (ScreenTimer_OnTimeOut != null)
                    ScreenTimer_OnTimeOut();

            screenTimer -= Time.deltaTime;
            var seconds = Mathf.RoundToInt(screenTimer);
            textTime.text = seconds.ToString();
        }

        private void ScreenTimer_Interrupt()
        {
            if (screenTimerText == null) return;
            // Hiding the text and rewinding to 3 makes the next READINESS count the full three
            // seconds.
            screenTimerText.gameObject.SetActive(false);
            screenTimer = 3f;
        }

        /// <summary>
        /// Scores a hit by the collider's object type, then destroys the note 0.1 s later and
        /// advances all three hit counters. With scoreValue 1, a gold hit adds 5, and if it is the
        /// tenth hit in a row Combo adds 25 more.
        /// </summary>
        void SuccessfullyClick(CollidersController col, int numberLine = 0)
        {
            if (col.GetObjType() == ObjType.ALARM)
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.TAP_CLOCK, col.transform.parent, col.transform.localPosition, 70f).SetOrderInLayer(2).Destroy(1.5f);
                ObjectRefernces.bonusSoundsSource.BonusPlaySound("AlarmNote");
                AddTime(_additionalTime);
            }
            else if (col.GetObjType() == ObjType.GOLD_NOTE)
            {
                HelperEffects.GetEffect(HelperEffects.EffectType.TAP_GOLDEN, col.transform.parent, col.transform.localPosition, 50f).SetOrderInLayer(2).Destroy(1.5f);
                ObjectRefernces.bonusSoundsSource.BonusPlaySound("GoldNote");
                AddScore(scoreValue * 5);
                // Fires the lane's glow trigger from the 1-based numberLine, so lane 2 gives
                // GoldLine02.
                _roadsAnimator.SetTrigger(string.Format("GoldLine0{0}", numberLine));
            }
            else
            {
                AddScore(scoreValue);
            }

            Destroy(col.GetObject(), 0.1f);
            _goldNoteSuccess++;
            _comboCounter++;
            _successfully++;

            // Arms the next spawned note to be gold; if an alarm is armed at the same time, gold
            // wins and the alarm waits one more spawn.
            if (_goldNoteSuccess == 5)
            {
                goldNoteActive = true;
                _goldNoteSuccess = 0;
            }

            if (_comboCounter == 10)
            {
                _comboCounter = 0;
                Combo(comboText);
            }
        }

        /// <summary>
        /// Shows the combo label, plays both combo animations and adds a flat 25 points.
        /// </summary>
        void Combo(Text comboText)
        {
            if (!comboText.gameObject.activeSelf)
                comboText.gameObject.SetActive(true);

            _comboTextAnimator.SetTrigger("Combo");
            _roadsAnimator.SetTrigger("Combo");

            AddScore(25);

            // Clears any GoldLine01 to GoldLine04 triggers the roads Animator has not yet
            // consumed.
            for (int i = 1; i < 5; i++)
            {
                _roadsAnimator.ResetTrigger(string.Format("GoldLine0{0}", i));
            }
        }

        void Unsuccessful()
        {
            // A miss breaks only the combo; the gold and alarm counters keep their progress.
            _comboCounter = 0;
        }

        public int GetComboCount()
        {
            return _comboCounter;
        }

        public int GetSuccessfully()
        {
            return _successfully;
        }

        private void AddScore(int value)
        {
            // The score lives in the gameplay context, and the label only mirrors it.
            Project.Gameplay.Context.AddScore(value);

            if (scoreText != null)
                scoreText.text = string.Format("{0}", Project.Gameplay.Context.Score);
        }

        private void AddTime(float t)
        {
            Project.Gameplay.Context.Time.AddLimit(t);
            // Flashes the timer label green while it grows to 1.5 scale, then returns it.
            StartCoroutine(AnimationColorText(timerText, Color.green, 0.2f, new Vector3(1.5f, 1.5f, 1.5f)));
        }

 

        public void Return()
        {
            Project.Gameplay.Restart();
        }

        public void Pause()
        {
            // Stops the clock, clears the character animation and pauses the music. It then sets
            // PAUSE, which GameUpdate has no case for, so no timers or spawns advance and notes
            // stop moving.
            Project.Gameplay.Context.Time.Stop();
            skeletonAnimation.state.ClearTrack(0);
            ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetAudioSource(), true);
            
            SetStateGame(StateGame.PAUSE);
            HideInterface();
            if (pausePanel != null && !pausePanel.activeSelf)
                pausePanel.SetActive(true);

            ScreenTimer_Interrupt();
        }

        /// <summary>
        /// Only hands the pause to Project.Gameplay; the local Pause runs from HandleEvent when a
        /// PAUSED GameEvent arrives.
        /// </summary>
        public void GamePause()
        {
            Project.Gameplay.Pause();
        }

        public void Resume()
        {
            Project.Gameplay.Resume();
        }

        private void HideInterface()
        {
            if (pauseBtn != null && pauseBtn.IsActive())
                pauseBtn.gameObject.SetActive(false);

            if (tutorialBtn != null && tutorialBtn.IsActive())
                tutorialBtn.gameObject.SetActive(false);

            if (scoreText != null && scoreText.gameObject.activeSelf)
                scoreText.gameObject.SetActive(false);

            if (timerText != null && timerText.gameObject.activeSelf)
                timerText.gameObject.SetActive(false);
        }

        private void ShowInterface()
        {
            if (pauseBtn != null && !pauseBtn.IsActive())
                pauseBtn.gameObject.SetActive(true);

            if (tutorialBtn != null && !tutorialBtn.IsActive())
                tutorialBtn.gameObject.SetActive(true);

            if (scoreText != null && !scoreText.gameObject.activeSelf)
                scoreText.gameObject.SetActive(true);

            if (timerText != null && !timerText.gameObject.activeSelf)
                timerText.gameObject.SetActive(true);
        }

        /// <summary>
        /// Time.time when the tutorial was last shown; the tutorial can't close earlier than 1.5 s
        /// after that.
        /// </summary>
        private float startTimeTutorial;

        /// <summary>
        /// Keeps repeated hide requests from starting more than one coroutine for each showing;
        /// ShowTutorials clears it.
        /// </summary>
        private bool hideTutorial;

        public void HideTutotial()
        {
            if (hideTutorial) return;
            hideTutorial = true;
            StartCoroutine(HideTutsEnumerator());
        }

        void HideTut()
        {
            // Marks the tutorial as seen so Game() moves on to READINESS.
            _tutorialShow = true;
            Game();
        }

        private IEnumerator HideTutsEnumerator()
        {
            // If 1.5 s have already passed, hides on the spot; otherwise waits out the rest. Shown
            // at 10.0 and tapped at 10.4, it waits 1.1 s.
            if (startTimeTutorial + 1.5f < Time.time)
            {
                HideTut();
            }
            else
            {
                yield return new WaitForSeconds(startTimeTutorial + 1.5f - Time.time);
                HideTut();
            }
        }

        /// <summary>
        /// Restores the HUD and closes the pause panel and tutorial. The first call in a round goes
        /// to TUTORIAL and later calls go to READINESS, and the countdown is rewound each time.
        /// </summary>
        public void Game()
        {
            ShowInterface();
            if (pausePanel != null && pausePanel.activeSelf)
                pausePanel.SetActive(false);
            if (tutorial != null && tutorial.activeSelf)
                tutorial.SetActive(false);

            if (!_tutorialShow)
                ShowTutorials();
            else
                SetStateGame(StateGame.READINESS);

            ScreenTimer_Interrupt();
        }

        public void ShowTutorials()
        {
            hideTutorial = false;
            startTimeTutorial = Time.time;
            // The tutorial object itself is switched on by GameUpdate while in TUTORIAL.
            HideInterface();
            SetStateGame(StateGame.TUTORIAL);
        }

        private float instTime;
        /// <summary>
        /// Index of the next schedule entry to spawn.
        /// </summary>
        private int timingIndex;
        /// <summary>
        /// Schedule clock advanced by Timer only in GAME, reset by GameStart, by PlayRecording and
        /// when the schedule wraps.
        /// </summary>
        private float scheduleTime;

        public GameObject InstObject(GameObject instObj)
        {
            // Every spawn counts, gold and alarm included, so the 20th spawn arms an alarm for the
            // one after it.
            _alarmNoteCount++;

            if (_alarmNoteCount == 20)
            {
                alarmActive = true;
                _alarmNoteCount = 0;
            }

            GameObject obj = Instantiate(instObj);
            // Setting parent through the property keeps the world position; the scale is then
            // forced to 2.
            obj.transform.parent = parrent.transform;
            obj.transform.localScale = new Vector3(2f, 2f, 2f);
            return obj;
        }

        /// <summary>
        /// Turns the text color to c, grows the text toward scaleTo, holds for duration, shrinks it
        /// back and restores the color. MoveTowards moves at most 5 units per second along the
        /// scale vector, so going from 1 to 1.5 on each axis takes about 0.17 s.
        /// </summary>
        private IEnumerator AnimationColorText(Text text, Color c, float duration, Vector3 scaleTo)
        {
            if (text == null) yield break;

            Color originColor = text.color;
            Vector3 originScale = text.transform.localScale;
            Transform textTransform = text.transform;

            text.color = c;
            while (textTransform.localScale != scaleTo)
            {
                textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, scaleTo, 5 * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(duration);

            while (textTransform.localScale != originScale)
            {
                textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, originScale, 5 * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            text.color = originColor;
        }

        /// <summary>
        /// Called on every miss in either mode, but the log reaches a file only in recording mode.
        /// </summary>
        private void WriteTiming(int line, float time)
        {
            _writeLines.Add(line);
            _writeTime.Add(time);
        }

        /// <summary>
        /// One-shot flags that the next spawn consumes and clears.
        /// </summary>
        private bool goldNoteActive;
        private bool alarmActive;

        /// <summary>
        /// Set once the recording has been written for the finished round; GameStart clears it.
        /// </summary>
        private bool write;

        public void PlayRecording()
        {
            // Switches to play mode and restarts, so the next GameStart loads the schedule from
            // timing.txt.
            scheduleTime = 0f;
            PlayerPrefs.SetInt("recordTiming", 0);
            _recordTiming = false;
            Project.Gameplay.Restart();
        }

        public void StartRecording()
        {
            // The preference is read by the next GameStart, so it has to be stored before the
            // restart.
            PlayerPrefs.SetInt("recordTiming", 1);
            Return();
        }

        public void ClickOnButton00Listener()
        {
            // A hit needs a note inside lane 1's zone; otherwise the tap counts as a miss and is
            // logged with the current scheduleTime.
            if (colliders[0].GetInZone())
            {
                SuccessfullyClick(colliders[0], 1);
                _animator01.SetTrigger("right");
            }
            else
            {
                Unsuccessful();
                _animator01.SetTrigger("wrong");
                WriteTiming(1, scheduleTime);
            }
        }

        /// <summary>
        /// Same pattern as lane 1, using collider and animator index 1 and lane number 2.
        /// </summary>
        public void ClickOnButton01Listener()
        {
            if (colliders[1].GetInZone())
            {
                SuccessfullyClick(colliders[1], 2);
                _animator02.SetTrigger("right");
            }
            else
            {
                Unsuccessful();
                _animator02.SetTrigger("wrong");
                WriteTiming(2, scheduleTime);
            }
        }

        public void ClickOnButton02Listener()
        {
            if (colliders[2].GetInZone())
            {
                SuccessfullyClick(colliders[2], 3);
                _animator03.SetTrigger("right");
            }
            else
            {
                Unsuccessful();
                _animator03.SetTrigger("wrong");
                WriteTiming(3, scheduleTime);
            }
        }

        public void ClickOnButton03Listener()
        {
            if (colliders[3].GetInZone())
            {
                SuccessfullyClick(colliders[3], 4);
                _animator04.SetTrigger("right");
            }
            else
            {
                Unsuccessful();
                _animator04.SetTrigger("wrong");
                WriteTiming(4, scheduleTime);
            }
        }

        #region Event listeners

        private void ScreenTimer_TimeOutListener()
        {
            if (screenTimerText != null)
                screenTimerText.gameObject.SetActive(false);
            screenTimer = 3f;
            SetStateGame(StateGame.GAME);
            Project.Gameplay.Context.Time.Start();

            // GameStart clears the clip, so only a round's first start assigns and plays the music
            // from the beginning; later starts after a pause keep the current clip.
            if (ObjectRefernces.soundsController.GetAudioSource().clip == null)
                ObjectRefernces.soundsController.SoundPlay(ObjectRefernces.soundsController.GetAudioSource(), "BackgroundMusic");

            // Calling Play on a paused AudioSource resumes it from where it stopped.
            if (!ObjectRefernces.soundsController.GetAudioSource().isPlaying)
                ObjectRefernces.soundsController.SoundPause(ObjectRefernces.soundsController.GetAudioSource(), false);

            // Loops the character animation on track 0, which Pause clears.
            skeletonAnimation.state.SetAnimation(0, "animation", true);
        }

        private void Timer_OnTimeOutListener()
        {
            
            // Finish is requested only when the timer label exists and is active.
            Project.Gameplay.Context.Time.Stop();
            if (timerText != null && timerText.IsActive()) 
                Project.Gameplay.Finish();
        }

        #endregion

        #region IGameplayElement

        public void GameStart(IGameplayContext context)
        {
            // A null clip tells the countdown listener to start the music afresh.
            ObjectRefernces.soundsController.GetAudioSource().clip = null;

            // Removes notes still on the field from the previous round.
            var notes = GameObject.FindGameObjectsWithTag("BDEV_Note").ToList();
            if (notes.Count > 0)
            {
                foreach (var noteObj in notes)
                {
                    if (noteObj != null)
                        Destroy(noteObj.gameObject);
                }
                notes.RemoveRange(0, notes.Count);
            }

            _instObject = note[0];
            timingIndex = 0;
            scheduleTime = 0f;
            _goldNoteSuccess = 0;
            _comboCounter = 0;
            _successfully = 0;
            _alarmNoteCount = 0;
            // A round records only its own misses, and its recording is written once it finishes.
            _writeLines.Clear();
            _writeTime.Clear();
            write = false;
            if (scoreText != null)
                scoreText.text = "0";

            // Fresh lists so entries from the previous round don't carry over.
            linesList = new List<int>();
            timingList = new List<float>();

            if (PlayerPrefs.GetInt("recordTiming") == 0)
            {
                _recordTiming = false;
                // In play mode the saved file takes priority, and timingData is parsed only if
                // reading it fails.
                var isSuccess = FileHandler.CopyDataToList("timing.txt", linesList, timingList);
                if (!isSuccess)
                    FileHandler.CopyDataFromStringToList(timingData, linesList, timingList);
            }
            else
            {
                _recordTiming = true;
            }

            _tutorialShow = false;
            Game();
        }


        public void GameUpdate(IGameplayContext context)
        {
            switch (GetStateGame())
            {
                case StateGame.TUTORIAL:
                    // With no tutorial object, the tutorial is dismissed without being shown,
                    // still after the 1.5 s delay.
                    if (tutorial == null)
                        HideTutotial();

                    if (tutorial != null && !tutorial.activeSelf)
                        tutorial.SetActive(true);

                    break;
                case StateGame.READINESS:
                    ScreenTimer(screenTimerText);
                    break;
                case StateGame.GAME:
                    Timer(timerText);

                    // In recording mode the clock runs and misses are logged, but nothing spawns.
                    if (_recordTiming)
                        return;

                    // Spawns at most one note per frame. scheduleTime is snapped back to the exact
                    // spawn moment so frame overshoot does not build up.
                    if (timingList.Count > 0 && scheduleTime >= timingList[timingIndex] - timePath[linesList[timingIndex] - 1])
                    {
                        // For example, an entry due at 4.0 on lane 2 with timePath[1] = 1.5 spawns
                        // once scheduleTime reaches 2.5, and the clock is set to exactly 2.5.
                        scheduleTime = timingList[timingIndex] - timePath[linesList[timingIndex] - 1];

                        var numberLine = linesList[timingIndex] - 1;

                        if (goldNoteActive)
                        {
                            goldNoteActive = false;
                            _instObject = goldNote[numberLine];
                        }
                        else if (alarmActive)
                        {
                            alarmActive = false;
                            _instObject = alarm;
                        }
                        else
                        {
                            _instObject = note[numberLine];
                        }

                        var spawned = InstObject(_instObject);
                        // Every spawned prefab must carry a NoteController.
                        if (spawned.GetComponent<NoteController>().GetObjType() == ObjType.ALARM)
                        {
                            HelperEffects.GetEffect(HelperEffects.EffectType.CLOCK_GLOW, spawned.transform, new Vector3(28, 27), 70f).SetOrderInLayer(2);
                        }

                        else if (spawned.GetComponent<NoteController>().GetObjType() == ObjType.GOLD_NOTE)
                        {
                            HelperEffects.GetEffect(HelperEffects.EffectType.GOLDEN_GLOW, spawned.transform, new Vector3(30, 0, 0), 70f).SetOrderInLayer(2);
                        }
                        
                        timingIndex++;

                        // After the last entry the schedule loops, with index and clock back at 0.
                        if (timingIndex == timingList.Count)
                        {
                            timingIndex = 0;
                            scheduleTime = 0f;
                        }


                        // Alarm notes on the two middle lanes (indexes 1 and 2) get a scale speed
                        // of 1.15.
                        if (numberLine == 1 || numberLine == 2)
                            if (spawned.GetComponent<NoteController>().GetObjType().Equals(ObjType.ALARM))
                                spawned.GetComponent<NoteController>().SetScaleSpeed(1.15f);

                        spawned.transform.localPosition =spawns[numberLine].localPosition ;
                        // SetTarget also activates the note's movement.
                        spawned.GetComponent<NoteController>().SetTarget(targets[numberLine].localPosition);
                       
                        
                        instTime = Time.time;
                    }

                    break;
                case StateGame.ENDGAME:

                    break;
            }
        }

        void Update()
        {
            // Checked every frame through Update rather than GameUpdate. On the first finished
            // frame with music playing, the music stops and Pause shows the panel.
            if (Gameplay.Finished)
            {               
                if (ObjectRefernces.soundsController.GetAudioSource().isPlaying)
                {
                    ObjectRefernces.soundsController.GetAudioSource().Stop();
                    Pause();
                }
                
                // The write flag keeps the recording from being written more than once per
                // finished round.
                if (PlayerPrefs.GetInt("recordTiming") == 1 && !write)
                {
                    // Writes the recorded misses to timing.txt, where the next play-mode GameStart
                    // will load them.
                    FileHandler.WriteDataToFile("timing.txt", _writeLines, _writeTime);
                    write = true;
                }
            }
        }

        /// <summary>
        /// Left empty; the end of a round is handled in Update by polling Gameplay.Finished.
        /// </summary>
        public void GameFinish(IGameplayContext context)
        {
        }

        #endregion IGameplayElement
    }
}

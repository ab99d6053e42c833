/*
 * Runs a round of the game as a state machine that Gameplay advances through GameUpdate. The round
 * starts in TUTORIAL until the panel is closed, then READINESS while a three-second countdown
 * runs. PRODUCE_PUCK lasts one frame and starts the conveyor and the game clock, then GAME shows
 * the round timer. Events from the gate, the conveyor and its own timers move it between states
 * and add score, while pause and resume arrive as GameEvent notifications. Bonuses add score or
 * time, and the UI text and sound are reached through Settings and ObjectRiferences.
 */
using System.Collections;
using Project;
using Project.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ZenvotoHockey
{
	public class GamaeManager : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
	{
		/// <summary>
		/// Time the tutorial was shown, used to keep it on screen for at least 1.5 seconds.
		/// </summary>
		private    float    startTimeTutorial;

		/// <summary>
		/// Guards HideTurtorial so that one close starts only one hide coroutine.
		/// </summary>
		private	   bool		tutorialShowed;

		public	Game	game;

		[Tooltip("Ворота соперника")]
		public	GateController	gate;
		[Tooltip("Конвейер")]
		public ConveyorController	conveyor; 
		[Tooltip("Соперник")]
		public	PenguinController	penguin;

		private	Settings		settings;

		private	StateGame		stateGame;
		private int addScoreValue;
		private int	addStarBonusValue;
		private	float	addClockBonusValue;
		/// <summary>
		/// Seconds left in the pre-round countdown; it is reset to 3 whenever the countdown text is
		/// shown again.
		/// </summary>
		private float	screenTimer = 3;
		private	Text	timerText;
		private	Text	screenTimerText;
		private	Text	scoreText;
		private	GameObject	tutorialPanel;
		private	GameObject	canvasInterface;
		/// <summary>
		/// Score taken at the last PRODUCE_PUCK, plus one for each AddChangeSavedScore call;
		/// PuckRemoved compares it with the live score.
		/// </summary>
		private	int			savedScore;
		/// <summary>
		/// Stops ScreenTimer from starting its fallback coroutine more than once; Game clears it.
		/// </summary>
		private	bool		timeOutCoroutineStarted;

		private SoundController soundController;

		public	delegate void TimerAction();
		public	event TimerAction ScreenTimer_OnTimeOut;
		public	event TimerAction Timer_OnTimeOut;

		/// <summary>
		/// Set by either bonus and cleared by the sad animation.
		/// </summary>
		private bool	tookBonus;
		/// <summary>
		/// Lets only one text pulse run at a time.
		/// </summary>
		private bool	textAnimating;

		#region Events

		public	void	HandleEvent( GameEvent e)
		{
			// PAUSED only pauses the audio. RESUME runs Game, which also restarts the game clock
			// and moves the penguin.
			if (e.Special == GameEvent.PAUSED)
			{
				Pause();
			}
			else if (e.Special == GameEvent.RESUME)
			{
				Game();
			}
		}
		#endregion

		void Awake()
		{
			ObjectRiferences.gamaeManager = this;
		}

		void Start()
		{
			Debug.Log("start");
			// Subscribes to the gate, the conveyor and its own timer events before starting
			// Gameplay; a test context is created if none was set.
			gate.Goal	+= GoalListener;
			ScreenTimer_OnTimeOut += ScreenTimer_OnTimeOutListener;
			Timer_OnTimeOut += Timer_OnTimeOutListener;
			conveyor.LostThePuck += LostThePuckListener;
			settings = ObjectRiferences.settings;

			addClockBonusValue = settings.GetGameSettings().bonusClockValue;
			addStarBonusValue = settings.GetGameSettings().bonusStarValue;
			addScoreValue = settings.GetGameSettings().scoreValue;

			timerText = settings.GetUiObjects().timerText;
			screenTimerText = settings.GetUiObjects().screenTimerText;
			scoreText = settings.GetUiObjects().scoreText;

			tutorialPanel = settings.GetUiObjects().tutorialsPanel;
			canvasInterface = settings.GetUiObjects().canvasInterface;

			if (Gameplay.Context == null)
				Gameplay.Init( new global::Project.Examples.TestContext() );

			Gameplay.Run();
		}

		private IEnumerator ProcessStart()
		{
			ShowTutorial();
			while (tutorialPanel.activeSelf)
			{	
				yield return null;
			}
		}
	
	
		// Регистрация как  элемента геймплея , и подписка на  ивенты
		void OnEnable()
		{
			Gameplay.AddElement( this );
			Notification<GameEvent>.AddListener( this );
		}
		
		
		void OnDisable()
		{
			Gameplay.RemoveElement( this );
			Notification<GameEvent>.RemoveListener( this );
		}


		// Вызывается при старте
		public void GameStart (IGameplayContext context)
		{
			// This call also caches the SoundController that ScreenTimer_OnTimeOutListener uses
			// directly.
			GetSoundController().GetAudioSource().audio.clip = null;

			if (scoreText != null)
			{
				scoreText.text = "0";
			}
			ShowTutorial();
		}
		//вызывается кадый фрейм , пока отправлено  сообщение GameStart
		public void GameUpdate (IGameplayContext context)
		{ 
			switch(GetStateGame())
			{
			case StateGame.READINESS :
				ScreenTimer(screenTimerText);
				break;
			case StateGame.PRODUCE_PUCK :
				// Runs for a single frame: the conveyor is told to produce, the score is saved for
				// PuckRemoved, and the clock starts if it was stopped.
				conveyor.SetConveyorState(ConveyorState.PRODUCES);
				savedScore = Gameplay.Context.Score;
				if (Gameplay.Context.Time.Stopped)
				{
					Gameplay.Context.Time.Start();
				}
				SetStateGame(StateGame.GAME);
				break;
			case StateGame.GAME:
				Timer(timerText);
				break;
			case StateGame.PAUSE:
				break;
			case StateGame.ENDGAME:
				break;
			case StateGame.TUTORIAL:
				// ожидание нажатия кнопки закрытия окна
				break;
			}
		}
		
		public void GameFinish (IGameplayContext context)
		{
		}

		/// <summary>
		/// Resumes after the tutorial or a pause. It unpauses the audio if silent, allows a new
		/// countdown fallback, moves the penguin to (304, 0, -71) and starts the clock.
		/// </summary>
		public	void	Game()
		{
			if (!GetSoundController().GetAudioSource().isPlaying)
			{
				GetSoundController().SoundPause(GetSoundController().GetAudioSource(),false);
			}
			timeOutCoroutineStarted = false;
			ObjectRiferences.penguinController.SetPosition(new Vector3(304, 0 , -71));
			Gameplay.Context.Time.Start();
		}

		public	void	Pause()
		{
			GetSoundController().SoundPause(GetSoundController().GetAudioSource(),true);
		}

		/// <summary>
		/// Добавает балл за каждую отбитую шайбу
		/// </summary>
		public	void	AddChangeSavedScore()
		{
			savedScore ++;
		}

		#region State Game
		public	StateGame	GetStateGame()
		{
			return stateGame;
		}
		
		private	void	SetStateGame(StateGame state)
		{
			stateGame = state;
		}

		#endregion

		public	void	ShowTutorial()
		{
			tutorialShowed = true;
			startTimeTutorial = Time.time;
			tutorialPanel.SetActive(true);
			SetStateGame(StateGame.TUTORIAL);
		}
		private IEnumerator HideTutsEnumerator()
		{
			// Keeps the panel up for at least 1.5 seconds: shown at 10.0 and closed at 10.5, it
			// hides at 11.0; closed after 11.5, it hides at once.
			if(startTimeTutorial + 1.5f < Time.time)
			{
				HideTut();
			}
			else
			{
				yield return new WaitForSeconds(startTimeTutorial + 1.5f - Time.time);
				HideTut();
			}
		}

		private	void	HideTut()
		{
			tutorialPanel.SetActive(false);
			// READINESS starts the countdown on the next GameUpdate.
			SetStateGame(StateGame.READINESS);
			Game();
		}

		public	void	HideTurtorial()
		{
			if(tutorialShowed ==  false)
			{
				return;
			}
			tutorialShowed = false;
			StartCoroutine(HideTutsEnumerator());
		}
		// Таймер отсчета окончания игры
		private	void	Timer(Text textTime)
		{
			// Time-out is raised whenever the round clock reads zero on a GAME frame.
			if(Gameplay.Context.Time.TimerValue.Equals(0))
			{
				if (Timer_OnTimeOut != null)
				{
					Timer_OnTimeOut();
				}
			}

			if (textTime == null || !textTime.IsActive())
			{
				return;
			}
			textTime.text = string.Format("{0:F2}",Gameplay.Context.Time.TimerValue);
			// Over the last seconds the colour alternates by rounded whole seconds: 3.4 rounds to
			// 3 and turns red, 2.4 rounds to 2 and turns white. Values that round above 5 leave
			// the colour as it is.
			int number = Mathf.RoundToInt(Gameplay.Context.Time.TimerValue);
			switch (number)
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

		private	IEnumerator ScreenTimer_OnTimeOutIenumerator(float delay)
		{
			timeOutCoroutineStarted = true;
			yield return new WaitForSeconds(delay);
			if (ScreenTimer_OnTimeOut != null)
			{
				ScreenTimer_OnTimeOut();
			}
		}
		
		// Таймер отсчета обратного перед игрой
		private	void	ScreenTimer(Text textTime)
		{	
			// Without the countdown text or a visible interface, the countdown is skipped and the
			// time-out fires once after 0.5 seconds.
			if(textTime == null || canvasInterface  == null || !canvasInterface.activeSelf ) 
			{
				if (!timeOutCoroutineStarted)
				{
					StartCoroutine(ScreenTimer_OnTimeOutIenumerator(0.5f));
				}
				return;
			}
			// Showing the text again restarts the count at 3.
			if(!textTime.IsActive())
			{
				textTime.gameObject.SetActive(true);
				screenTimer = 3;
			}

			// Clamping to exactly 0 lets the next check fire once the count passes zero. At 0.02
			// with a 0.03 frame, the count reaches -0.01 and shows 0. On the next frame it is
			// clamped, hidden and the time-out fires, and the listener leaves READINESS so the
			// countdown stops.
			if (screenTimer <= 0)
			{
				screenTimer =  0;
			}
			if (screenTimer == 0)
			{
				textTime.gameObject.SetActive(false);
				if (ScreenTimer_OnTimeOut != null)
				{
					ScreenTimer_OnTimeOut();
				}
			}
			screenTimer -= Time.deltaTime;
			// Shown as the nearest whole number, so 2.4 displays 2.
			int number = Mathf.RoundToInt(screenTimer); 
			textTime.text = number.ToString();
		}
		
		private	void	ScreenTimer_Interrupt()
		{
			screenTimerText.gameObject.SetActive(false);
			// Hides the countdown and rearms it at 3.
			screenTimer = 3;
		}

		/// <summary>
		///  Добавляет значение в зависимости от типа шайбы
		/// </summary>
		public	void AddScore(int value)
		{
			// Each score gain also requests the joy animation, which ignores requests within 3
			// seconds of the last joy or sad.
			Gameplay.Context.AddScore(value);
			if (scoreText != null)
			{
				scoreText.text = string.Format("{0}", Gameplay.Context.Score );
			}
			ObjectRiferences.zenvotoAnimationController.PlayJoy();
		}
		/// <summary>
		///  Метод вызывается при взятии звезды
		/// </summary>
		public void	StarBonus()
		{
			tookBonus = true;
			AddScore(addStarBonusValue);
		}
		/// <summary>
		/// Метод вызывается при взятии часов
		/// </summary>
		public	void ClockBonus()
		{
			tookBonus = true;
			AddTime(addClockBonusValue);
			ObjectRiferences.zenvotoAnimationController.PlayJoy();
		}
		public	bool	GetTookBonus()
		{
			return tookBonus;
		}
		public	void	ResetTookBonus()
		{
			tookBonus = false;
		}
		/// <summary>
		/// Добавляет время в таймер 
		/// </summary>
		private	void	AddTime(float t)
		{
			// Extends the clock limit by t, then pulses the timer text green at 1.3 scale.
			Gameplay.Context.Time.AddLimit(t);
			StartCoroutine(AnimationColorText(timerText,Color.green,0.3f,new Vector3(1.3f,1.3f,1.3f)));
		}

		/// <summary>
		///  Завершает работу программы
		/// </summary>
		public void Home()
		{
			Application.Quit();
		}
		/// <summary>
		///  Анимация увелечения размера текстов и изменения цвета
		/// </summary>
		/// <param name="text">Тексовое поле</param>
		/// <param name="c">Новый цвет на время </param>
		/// <param name="duration">Введремя против изменения </param>
		/// <param name="scaleTo">На сколько изменить размер </param>
		private IEnumerator AnimationColorText(Text text , Color c, float duration,Vector3 scaleTo)
		{	
			// A pulse that is already running goes on alone, so its colour and size are not taken
			// for the text's own.
			if (text  ==  null || textAnimating)
			{
				yield break;
			}
			textAnimating = true;
			Color originColor =  text.color;
			Vector3	originScale = text.transform.localScale;
			
			Transform textTransform = text.transform;
			float	speed = 5;
			
			text.color  = c;
			// MoveTowards at 5 units per second: from scale 1 to 1.3 on all axes the distance is
			// about 0.52, so growing takes roughly a tenth of a second. The text then holds for
			// duration and shrinks back at the same speed.
			while (textTransform.localScale != scaleTo)
			{
				textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, scaleTo, speed * Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(duration);
			while (textTransform.localScale != originScale )
			{
				textTransform.localScale = Vector3.MoveTowards(textTransform.localScale, originScale, speed* Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			text.color = originColor;
			textAnimating = false;
		}
		private	SoundController GetSoundController()
		{
			if (soundController == null)
			{
				// Fetched on first use, so callers before Start still get the shared controller.
				soundController = ObjectRiferences.soundController;
			}
			return  soundController;
		}

		public	void	PuckRemoved()
		{
			// The sad animation plays if savedScore still matches the live score.
			if (savedScore == Gameplay.Context.Score)
			{
				ObjectRiferences.zenvotoAnimationController.PlaySad();
			}
		}
		public	void	GamePause()
		{
			// Pause, resume and restart are ignored while the interface canvas is hidden.
			if (canvasInterface != null && canvasInterface.activeSelf)
			{
				Gameplay.Pause();
			}
		}
		public	void	GameResume()
		{
			if (canvasInterface != null && canvasInterface.activeSelf)
			{
				Gameplay.Resume();
			}
		}
		
		public	void	GameRestart()
		{
			if (canvasInterface != null && canvasInterface.activeSelf)
			{
				Gameplay.Restart();
			}
		}

		private	void LostThePuckListener()
		{	
			// A puck lost during GAME leads to another through PRODUCE_PUCK; in any other state
			// the conveyor is parked in WAIT.
			if(stateGame.Equals(StateGame.GAME))
			{
				SetStateGame(StateGame.PRODUCE_PUCK);
			}
			else
			{
				conveyor.SetConveyorState(ConveyorState.WAIT);
			}
		}

		private void GoalListener(PuckController.TypeObject typeObject)
		{
			// A puck scores three times the base value and a gold puck five times; with a base of
			// 10 that is 30 and 50. A snowball reaching the gate scores nothing.
			switch (typeObject)
			{
			case PuckController.TypeObject.PUCK:
				AddScore(addScoreValue*3);
				break;
			case PuckController.TypeObject.GOLD_PUCK:
				AddScore(addScoreValue*5);
				break;
			case PuckController.TypeObject.SNOWBALL:
				break;
			}
		}

		private	void ScreenTimer_OnTimeOutListener()
		{
			// Relies on soundController already being cached by GetSoundController, which
			// GameStart calls.
			soundController.SoundPlay(soundController.GetAudioSource() , "BackgroundMusic");
			SetStateGame(StateGame.PRODUCE_PUCK);
		}

		private	void Timer_OnTimeOutListener()
		{
			// The clock stops in any case, but the round finishes only while the timer text is
			// active.
			Gameplay.Context.Time.Stop();
			if (timerText  != null && timerText.IsActive())
			{
				Gameplay.Finish();
			}
		}
		
		private	void ContactWithPenguinListener()
		{
			AddScore(addScoreValue);
		}
	}
}

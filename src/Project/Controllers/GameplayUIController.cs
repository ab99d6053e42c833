/*
 * Drives the in-round UI and is registered as a gameplay element and GameEvent listener only while
 * enabled. Start hides every screen, then shows the buttons and HUD that GameUISettings allow.
 * Each GameUpdate shows the playing UI while time runs. Once time is over, a coroutine pauses the
 * game and shows the time-out screens. After the time-is-over screen is hidden, the coroutine
 * either finishes the round or resumes it. When the round finishes, the game-over navigation
 * follows after a delay. Pause events open the pause dialog, and losing application focus pauses
 * the game.
 */
using System.Collections;
using UnityEngine;
using Project.Analytics;
using Project.Conditions;
using Project.Controllers;
using Project.Events;
using Project.Dialogs;

namespace Project.Controllers
{
	public class GameplayUIController : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
	{
		[SerializeField]
		[Header("Dialogs")]
		DialogInfo pauseDialog;

		[Header("UI")]
		[SerializeField]
		GameObject playingUI;
		[SerializeField]
		GameObject timeOutUI;
		[SerializeField]
		GameObject timeIsOverUI;
		[SerializeField]
		GameObject resumingUI;
		[SerializeField]
		GameObject useBonusUI;

		[Header("Buttons")]
		[SerializeField]
		GameObject buttonPause;
		[SerializeField]
		GameObject buttonShowHelp;

		[Header("HUD")]
		[SerializeField]
		GameObject timerHUD;
		[SerializeField]
		GameObject scoreHUD;

		[SerializeField]
		[Header("GameOver Settings")]
		float delayBeforeShowGameOver = 1.0f;
		[SerializeField]
		NavigationInfo gameOverNavigation;

		/// <summary>
		/// Counts time-outs within one round. It is reset on GameStart and raised in DoTimeIsOver.
		/// </summary>
		int timeOverCount = 0;

		GameUISettings _settings;

		void IEventListener<GameEvent>.HandleEvent(GameEvent e)
		{
			// No pause dialog is shown once time is over, because the time-out screens are showing
			// then.
			if (e.Special == GameEvent.PAUSED && !Gameplay.Context.Time.IsOver)
			{
				ShowPauseDialog();
			}
		}

		void IGameplayElement.GameStart(IGameplayContext context)
		{
			timeOverCount = 0;
		}

		void IGameplayElement.GameUpdate(IGameplayContext context)
		{
			UIHelper.Activate(playingUI, !context.Time.Stopped);
			if (context.Time.IsOver)
			{
				StartCoroutine(DoTimeIsOver(context));
			}
		}

		void IGameplayElement.GameFinish(IGameplayContext context)
		{
			if (delayBeforeShowGameOver > 0)
			{
				// Invoke finds ShowGameOver by its name string, so renaming the method silently
				// stops the game-over navigation.
				Invoke("ShowGameOver", delayBeforeShowGameOver);
			}
			else
			{
				ShowGameOver();
			}
		}

		void ShowGameOver()
		{
			App.Navigate(gameOverNavigation);
		}
		
		void Awake()
		{
			// The settings are optional. Without an object carrying the gameController tag,
			// _settings stays null and the buttons and HUD keep their scene state.
			var settingsObject = GameObject.FindGameObjectWithTag(Tags.gameController);
			if (settingsObject != null)
			{
				_settings = settingsObject.GetComponent<GameUISettings>();
			}
		}
		
		void Start()
		{
			// Every screen starts hidden. After this, playingUI is switched each frame by
			// GameUpdate.
			UIHelper.Activate(playingUI, false);
			UIHelper.Activate(timeOutUI, false);
			UIHelper.Activate(timeIsOverUI, false);
			UIHelper.Activate(resumingUI, false);
			UIHelper.Activate(useBonusUI, false);
			UpdateUIBySettings();
		}

		void UpdateUIBySettings()
		{
			if (_settings == null)
			{
				return;
			}
			UIHelper.Activate(buttonShowHelp, _settings.showHelpButton);
			UIHelper.Activate(buttonPause, _settings.showPauseButton);
			UIHelper.Activate(timerHUD, _settings.showTimer);
			UIHelper.Activate(scoreHUD, _settings.showScore);
		}
		
		void OnEnable()
		{
			Gameplay.AddElement(this);
			Notification<GameEvent>.AddListener(this);
		}
		
		void OnDisable()
		{
			Gameplay.RemoveElement(this);
			Notification<GameEvent>.RemoveListener(this);
		}
		
		/// <summary>
		/// Losing focus pauses the game. If that raises a PAUSED event, HandleEvent opens the pause
		/// dialog.
		/// </summary>
		void OnApplicationFocus(bool focused)
		{
			if (!focused)
			{
				Gameplay.Pause();
			}
		}
		
		void ShowPauseDialog()
		{
			StartCoroutine(Dialog.ShowDialog(pauseDialog));
		}
		
		IEnumerator DoShowHelp()
		{
			yield break;
		}
		
		IEnumerator DoTimeIsOver(IGameplayContext context)
		{
			Debug.Log("Game Timeover");
			Gameplay.Pause();

			UIHelper.Activate(timeOutUI, true);
			timeOverCount++;

			if (timeIsOverUI != null)
			{
				Control.ShowControl(timeIsOverUI);
				// Waits until something else hides the time-is-over screen; only then does the
				// game finish or, with more time, go on.
				while (timeIsOverUI.activeSelf)
				{
					yield return null;
				}
			}

			// Time bought on the time-is-over screen lets the round go on; otherwise it finishes.
			if (context.Time.IsOver)
			{
				Gameplay.Finish();
			}
			else
			{
				UIHelper.Activate(timeOutUI, false);
				Gameplay.Resume();
			}
		}
		
		IEnumerator DoResuming()
		{
			yield break;
		}
	}
}

/*
 * StartGame, PauseGame, StopGame and ResumeGame switch which elements are visible. ResumeGame
 * turns on a countdown that Update refreshes every frame from the game manager's activation timer,
 * and StartGame turns it off again. Each popup replaces the last one and hides one second after it
 * was shown.
 */
using UnityEngine;
using UnityEngine.UI;

using Games.ZenvotoDumplings.Core;

namespace Games.ZenvotoDumplings.UI
{
	/// <summary>
	/// The on-screen interface of a round: the 3-2-1 countdown before play, the pause panel, and a
	/// short popup of the points or seconds just won.
	/// </summary>
	public class CanvasInterface : CanvasBase
	{
		[SerializeField]
		private Text countdownText;
		[SerializeField]
		private GameObject panelPause;
		[SerializeField]
		private Text popupText;

		/// <summary>
		/// Looked up during Initialize; the engine creates its managers in Awake, so the manager
		/// already exists.
		/// </summary>
		private GameEngine.Managers.GameManager.GameManager gameManager;
		private bool isCountdown;
		private BRITETIX_Timer hidePopupTimer;

		protected override void InitializeInherit(GameEngine.GameEngineToken token)
		{
			gameManager = GameEngine.GameEngine.GetInstance().GetManager<GameEngine.Managers.GameManager.GameManager>();
			// The countdown, pause panel and popup all start hidden.
			SetCountdown(false);
			panelPause.SetActive(false);
			popupText.gameObject.SetActive(false);
		}

		protected override void DestroyInherit(GameEngine.GameEngineToken token){}

		private void Update()
		{
			if (isCountdown)
			{
				// Refreshed every frame while the countdown is on; shows the value's ToString.
				countdownText.text = gameManager.GetActivateGameTimerLeftTimeInS().ToString();
			}

			if (hidePopupTimer != null && hidePopupTimer.IfReady())
			{
				hidePopupTimer = null;
				popupText.gameObject.SetActive(false);
			}
		}

		public bool IfActive()
		{
			return gameObject.activeInHierarchy;
		}

		public void StartGame()
		{
			SetCountdown(false);
		}

		public void PauseGame()
		{
			SetCountdown(false);
			panelPause.SetActive(true);
		}

		public void StopGame()
		{
			SetCountdown(false);
			panelPause.SetActive(false);
		}

		/// <summary>
		/// Hides the pause panel and shows the countdown, which stays until StartGame, PauseGame or
		/// StopGame turns it off.
		/// </summary>
		public void ResumeGame()
		{
			panelPause.SetActive(false);
			SetCountdown(true);
		}

		public void DeactivatePanelPause()
		{
			panelPause.SetActive(false);
		}

		public void AddTime(int value)
		{
			// For example, AddTime(5) shows "+5 s" and AddPoints(10) shows "+10".
			ShowPopup("+" + value + " s");
		}

		public void AddPoints(int value)
		{
			ShowPopup("+" + value);
		}

		private void SetCountdown(bool value)
		{
			isCountdown = value;
			countdownText.gameObject.SetActive(value);
		}

		private void ShowPopup(string text)
		{
			popupText.text = text;
			popupText.gameObject.SetActive(true);
			// A new popup replaces the timer, so the latest popup stays for a full second from
			// when it appeared.
			hidePopupTimer = new BRITETIX_Timer().Wait(1);
		}
	}
}

/*
 * Shows a fine panel on Activate and hides it again when the countdown started there finishes.
 */
using UnityEngine;


using Games.ZenvotoDumplings.GameEngine.Managers.GameManager;

using Games.ZenvotoDumplings.Core;


namespace Games.ZenvotoDumplings.UI
{	
	public class PanelFine : PanelBase
	{
		private BRITETIX_Timer deactivateTimer;
		private GameManager gameManager;

		protected override void InitializeInherit(GameEngine.GameEngineToken token){}

		protected override void DestroyInherit(GameEngine.GameEngineToken token)
		{
			gameManager = null;
			Deactivate();
		}


		private void Update()
		{
			// The GameManager is fetched lazily, and fetched again after teardown clears it.
			if (gameManager == null)
			{
				gameManager = GameEngine.GameEngine.GetInstance().GetManager <GameManager>();
			}

			// While play is paused, finished or not yet started, the timer is paused so the
			// panel's countdown does not advance; the next active frame resumes it.
			if (Project.Gameplay.Paused || Project.Gameplay.Finished || (gameManager != null && gameManager.IfGameStarted() == false))
			{
				if (deactivateTimer != null && deactivateTimer.IfPaused() == false)
				{
					deactivateTimer.Pause();
				}
				return;
			}
		

			if (deactivateTimer != null && deactivateTimer.IfPaused())
			{
				deactivateTimer.Resume();
			}

			if (deactivateTimer != null && deactivateTimer.IfReady()){
				Deactivate();
			}
		}


		public void Activate()
		{
			GetGameObject().SetActive(true);
			// Each Activate replaces any running timer, so the countdown restarts.
			deactivateTimer = new BRITETIX_Timer().Wait(2);
		}

		public void Deactivate()
		{
			GetGameObject().SetActive(false);
			deactivateTimer = null;
		}
	}
}

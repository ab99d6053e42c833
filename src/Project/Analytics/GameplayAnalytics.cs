/*
 * Reports gameplay to analytics. While enabled, it listens for GameEvent notifications to log game
 * start and end. As a gameplay element, it also accumulates frame time to log one event per minute
 * of play. The start and end events read the game id, score, stars and time from Gameplay.Context,
 * and log nothing while that context is null.
 */
using System.Collections.Generic;
using UnityEngine;

using Project.Events;

namespace Project.Analytics
{
	public class GameplayAnalytics : MonoBehaviour, IEventListener<GameEvent>, IGameplayElement
	{
		/// <summary>
		/// Seconds of play since the last minute event; reset at game start and finish.
		/// </summary>
		private float _logMinutesTimer;
	
		#region Gameplay

		void IGameplayElement.GameStart(IGameplayContext context)
		{
			_logMinutesTimer = 0;
		}

		void IGameplayElement.GameUpdate(IGameplayContext context)
		{
			_logMinutesTimer += Time.deltaTime;
			// Subtracting 60 instead of zeroing keeps the remainder. At 60.3 seconds the timer
			// becomes 0.3, so later minute events stay aligned to play time.
			if (_logMinutesTimer > 60)
			{
				_logMinutesTimer -= 60;
				LogMinutes();
			}
		}
	
		void IGameplayElement.GameFinish(IGameplayContext context)
		{
			_logMinutesTimer = 0;
		}

		#endregion

		#region IEventListener implementation

		void IEventListener<GameEvent>.HandleEvent(GameEvent e)
		{
			// Only the STARTED and FINISHED specials are handled; any other event is ignored.
			if (e.Special == GameEvent.STARTED)
			{
				LogGameStart();
				return;
			}
			if (e.Special == GameEvent.FINISHED)
			{
				LogGameEnd();
				return;
			}
		}

		#endregion

		private void Awake ()
		{
		
		}

		private void OnEnable()
		{
			// These registrations are undone in OnDisable, so a disabled component neither
			// receives events nor accumulates time.
			Notification<GameEvent>.AddListener(this);
			Gameplay.AddElement(this);
		}

		private void OnDisable()
		{
			Gameplay.RemoveElement(this);
			Notification<GameEvent>.RemoveListener(this);
		}

		/// <summary>
		/// Game:All:Minute
		/// </summary>
		public static void LogMinutes()
		{
			AnalyticsService.LogEvent("Game:All:Minute");
		}
	
		/// <summary>
		/// Gameplay:All:Start
		/// </summary>
		public static void LogGameStart()
		{
			if (Gameplay.Context == null) return;
		
			var dictionary = new Dictionary<string, string>();
			// Start is logged twice: once under All with the game id as a parameter, and once with
			// the id in the event name.
			dictionary.Add("Game", Gameplay.Context.Game.id);
			AnalyticsService.LogEvent("Gameplay:All:Start", dictionary);
			AnalyticsService.LogEvent("Gameplay:" + Gameplay.Context.Game.id + ":Start");
		}

		public static void LogGameEnd()
		{
			if (Gameplay.Context == null) return;
		
			string eventId = "Gameplay:" + Gameplay.Context.Game.id + ":End";
			var dictionary = new Dictionary<string, string>();
			dictionary.Add("Game", Gameplay.Context.Game.id);
			AnalyticsService.LogEvent("Gameplay:All:End", dictionary);
			// The dictionary is cleared and reused, so the per-game End event carries only Score,
			// Stars and Time.
			dictionary.Clear();
		
			dictionary.Add("Score", Gameplay.Context.Score.ToString());
			dictionary.Add("Stars", Gameplay.Context.Stars.ToString());
			// Time is rounded to the nearest integer; for example, 12.6 becomes 13.
			dictionary.Add("Time", Mathf.RoundToInt(Gameplay.Context.Time.Value).ToString());
			AnalyticsService.LogEvent(eventId, dictionary);
		}
	}
}

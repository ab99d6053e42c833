/*
 * Player progress that both counts every finished game and keeps the best result for each game,
 * and merges with a copy loaded from the cloud. Changes are wrapped in BeginUpdate and EndUpdate
 * pairs, which may nest. Only the outermost EndUpdate recomputes Stars as the sum of the best
 * per-game stars and stamps the change time. Merging keeps the larger running totals, the
 * higher-scoring result for each game, and the union of completed achievements.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Project
{
	[JsonObject(MemberSerialization.OptIn)]
	public class PlayerProgress : IPlayerProgress, ISyncData
	{
		/// <summary>
		/// Nesting depth of open update blocks; zero means no update is open.
		/// </summary>
		private int _updateCounter = 0;
		
		[JsonProperty("stars")]
		private int _stars = 0;
		[JsonProperty("totalStars")]
		private int _totalStars = 0;
		[JsonProperty("totalScore")]
		private int _totalScore = 0;
		[JsonProperty("changedAt")]
		private DateTime _changedAt = new DateTime();
		[JsonProperty("games")]
		private Dictionary<string, GameResult> _games = new Dictionary<string, GameResult>();
		[JsonProperty("achievements")]
		private Dictionary<string, bool> _achievements = new Dictionary<string, bool>();
		
		// ISyncData

		void ISyncData.SetSyncData(IObjectSerializer serializer, string data) {
			// Empty cloud data leaves local progress as it is.
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			
			var other = new PlayerProgress();
			// Opening a block before populating leaves the stars recount to the single outer
			// EndUpdate, which runs even if parsing throws.
			BeginUpdate();
			try {
				serializer.PopulateObject(other, data);
				Sync(other);
			}
			catch (Exception x) {
				Debug.LogException(x);
			}
			finally {
				EndUpdate();
			}
		}
		
		string ISyncData.GetSyncData(IObjectSerializer serializer) {
			return serializer.SerializeObject(this);
		}

		// IPlayerProgress
		
		public void BeginUpdate () {
			_updateCounter++;
		}

		public void EndUpdate () {
			// An unmatched EndUpdate is ignored, so the counter never goes below zero.
			if (_updateCounter > 0) {
				_updateCounter--;
				if (_updateCounter == 0) {
					// Example: best results of 3 and 2 stars give Stars 5, while TotalStars keeps
					// adding the stars of every game played.
					_stars = 0;
					foreach (var item in _games.Values) {
						_stars += item.stars;
					}
					_changedAt = DateTime.UtcNow;
				}
			}
		}

		public bool IsUpdating () {
			return _updateCounter > 0;
		}

		public int Stars {
			get { return _stars; }
		}

		public int TotalStars {
			get { return _totalStars; }
		}

		public int TotalScore {
			get { return _totalScore; }
		}

		public DateTime ChangedAt {
			get { return _changedAt; }
		}

		public void Reset () {
			BeginUpdate();
			_totalScore = 0;
			_totalStars = 0;
			_stars = 0;
			_changedAt = DateTime.UtcNow;
			_games.Clear();
			_achievements.Clear();
			EndUpdate();
		}

		public string[] GetGameNames () {
			var list = new List<string>();
			list.AddRange(_games.Keys);
			return list.ToArray();
		}

		public GameResult GetGameResult (string gameId) {
			if (string.IsNullOrEmpty(gameId)) {
				return null;
			}
			
			GameResult result;
			// Asking for an unknown id creates and stores an empty result, so even GameIsOpened
			// adds an entry, and that id then shows up in GetGameNames.
			if (!_games.TryGetValue(gameId, out result)) {
				result = new GameResult();
				_games.Add(gameId, result);
			}
			return result;
		}

		public bool GameIsOpened (string gameId) {
			return GetGameResult(gameId).opened;
		}

		public bool UpdateGameResult (string gameId, GameResult newResult) {
			if (newResult == null) {
				return false;
			}
			
			// _totalScore и _totalStars разные величины, которые не зависят друг от друга
			// их можно и нужно суммировать всегда, а не только при улучшении своего score-лучшего результата.
			_totalScore += newResult.score;
			_totalStars += newResult.stars;

			// detect update requirement
			var curResult = GetGameResult(gameId);
			// Only a strictly higher score replaces the stored result, which is loaded from the
			// new result's JSON; an equal score keeps the old result. Returns true only when a
			// replacement happens.
			if (newResult.score > curResult.score) {
				BeginUpdate();
				// update some value
				curResult.LoadFromJson(newResult.ToJson());
				EndUpdate();
				
				// notify update
				return true;
			}
			
			return false;
		}

		public string[] GetCompletedAchievements () {
			var list = new List<string>();
			foreach (var pair in _achievements) {
				if (pair.Value) {
					list.Add(pair.Key);
				}
			}
			return list.ToArray();
		}

		public bool AchievementIsCompleted (string achievementId) {
			bool state;
			if (!string.IsNullOrEmpty(achievementId) && _achievements.TryGetValue(achievementId, out state)) {
				return state;
			}
			return false;
		}

		public void CompleteAchievement (string achievementId) {
			if (string.IsNullOrEmpty(achievementId)) {
				return;
			}
			_achievements[achievementId] = true;
		}

		public void Sync (IPlayerProgress other) {
			BeginUpdate();
			// Totals take the larger of the two sides rather than their sum, so merging the same
			// cloud copy again leaves them unchanged.
			_totalScore = Mathf.Max(_totalScore, other.TotalScore);
			_totalStars = Mathf.Max(_totalStars, other.TotalStars);
			
			foreach (string id in other.GetGameNames()) {
				GameResult result = other.GetGameResult(id);
				SyncGameResult(id, result);
			}
			
			// Only completions are merged; nothing here sets an achievement back to false.
			foreach (string id in other.GetCompletedAchievements()) {
				CompleteAchievement(id);
			}
			
			EndUpdate();
		}

		private void SyncGameResult (string gameId, GameResult newResult) {
			if (newResult == null) {
				return;
			}

			GameResult curResult = GetGameResult(gameId);
			
			if (newResult.score > curResult.score) {
				BeginUpdate();
				curResult.LoadFromJson(newResult.ToJson());
				EndUpdate();
			}
		}
		
	}

}

/*
 * Leaderboard backend on Parse. Each leaderboard id is a Parse class named Leaderboard_ plus that
 * id, holding one row per userId with a score and a scoredAt time. The component registers itself
 * with LeaderboardService while enabled and survives scene loads. Writes and reads run as
 * coroutines that poll the Parse task each frame and report through the callback, passing null on
 * success or an error message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

namespace Project.Services
{
	public class ParseLeaderboardService : MonoBehaviour, ILeaderboardService
	{
		/// <summary>
		/// The last row read or written, reused for the next write to the same board by the same
		/// user.
		/// </summary>
		private ParseObject _lineData = null;
		
		void Awake () {
			DontDestroyOnLoad(this);
		}
		
		void OnDestroy () {
		}
		
		void OnEnable () {
			LeaderboardService.AddService(this);
		}
		
		void OnDisable () {
			LeaderboardService.RemoveService(this);
		}
		
		void Start () {
		}
		
		// data update

		public void UpdateLeaderboard (string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback) {
			if (string.IsNullOrEmpty(userId)) {
				if (callback != null) {
					callback.Invoke("userId is empty!");
				}
				return;
			}
			
			StartCoroutine(updateLineData(leaderboardId, userId, score, callback));
		}
		
		private IEnumerator updateLineData (string leaderboardId, string userId, int score, UpdateLeaderboardCallback callback) {
			Debug.Log("Updating leaderboard for userID: " + userId + " with score: " + score);
			
			var className = "Leaderboard_" + leaderboardId;
			// The cached row is reused while the leaderboard id and the user stay the same.
			if (_lineData == null || _lineData.ClassName != className || (string)_lineData["userId"] != userId) {
				// load from cloud
				ParseQuery<ParseObject> q = ParseObject.GetQuery(className).WhereEqualTo("userId", userId);
				Task<ParseObject> t = q.FirstAsync();
				while (!t.IsCompleted) {
					yield return null;
				}
				// Any failed lookup starts a new row for this user, so the save below creates it.
				if (t.IsFaulted || t.IsCanceled) {
					_lineData = new ParseObject(className);
					_lineData["userId"] = userId;
				}
				else {
					_lineData = t.Result;
				}
			}
			yield return null;

			if (_lineData != null) {
				// update cloud
				_lineData["score"] = score;
				_lineData["scoredAt"] = DateTime.UtcNow;
				var t = _lineData.SaveAsync();
				while (!t.IsCompleted) {
					yield return null;
				}
				if (t.IsFaulted || t.IsCanceled) {
					if (callback != null) {
						callback(t.Exception.Message);
					}
				}
				else {
					if (callback != null) {
						callback(null);
					}
				}
			}
			else {
				if (callback != null) {
					callback("Unknown exception");
				}
			}
		}
		
		// leaderboard load

		public void LoadLeaderboard (Leaderboard leaderboard, LoadLeaderboardCallback callback) {
			if (leaderboard == null) {
				if (callback != null) {
					callback(leaderboard, "Leaderboard is null!");
				}
				return;
			}
			
			StartCoroutine(internalLoadLeaderboard(leaderboard, null, callback));
		}
		
		public void LoadLeaderboard (Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback) {
			if (leaderboard == null) {
				if (callback != null) {
					callback(leaderboard, "Leaderboard is null!");
				}
				return;
			}
			
			StartCoroutine(internalLoadLeaderboard(leaderboard, userIds, callback));
		}

		private IEnumerator internalLoadLeaderboard (Leaderboard leaderboard, string[] userIds, LoadLeaderboardCallback callback) {
			Debug.Log("Parse:LoadLeaderboard started");
			
			// The board stays marked as updating until the query completes, which keeps the sync
			// component from starting another load of it.
			leaderboard.BeginUpdate();
			
			// load from cloud
			ParseQuery<ParseObject> q = ParseObject.GetQuery("Leaderboard_"+leaderboard.Id);
			if (userIds != null) {
				q = q.WhereContainedIn("userId", userIds);
			}
			// Fetches the top 50 rows by score, limited to the given user ids when a list is
			// passed.
			Task<IEnumerable<ParseObject>> t = q.OrderByDescending("score").Limit(50).FindAsync();
			while (!t.IsCompleted) {
				yield return null;
			}
			if (t.IsFaulted || t.IsCanceled) {
				Debug.LogWarning("Parse:LoadLeaderboard faulted");
				if (callback != null) {
					callback(leaderboard, t.Exception.Message);
				}
			}
			else {
				Debug.LogWarning("Parse:LoadLeaderboard success");
				FillLeaderboard(t.Result, leaderboard, userIds);
				if (callback != null) {
					callback(leaderboard, null);
				}
			}
			
			leaderboard.EndUpdate();
		}	

		private void FillLeaderboard (IEnumerable<ParseObject> data, Leaderboard leaderboard, string[] userIds) {
			var ids = new List<string>();
			if (userIds != null) {
				ids.AddRange(userIds);
			}
			
			// Clears and refills the board inside its own nested update.
			leaderboard.BeginUpdate();
			leaderboard.Clear();
			foreach (var item in data) {
				try {
					var id = item.Get<string>("userId");
					var score = new LeaderboardScore(id, 
					                                 item.Get<int>("score"), 
					                                 item.Get<DateTime>("scoredAt"));
					leaderboard.AddScore(score);
					// Ids are ticked off as their rows are found; each id left over is added with
					// score 0 and DateTime.MinValue, e.g. ids a, b and c with rows only for a and
					// c add b at 0.
					ids.Remove(id);
					
					Debug.Log("LB.UserID: " + id);
				}
				catch (Exception x) {
					Debug.LogWarning(x.Message);
				}
			}
			foreach (var id in ids) {
				var score = new LeaderboardScore(id, 0, DateTime.MinValue);
				leaderboard.AddScore(score);
				
				Debug.Log("LB.UserID+: " + id);
			}
			leaderboard.EndUpdate();
		}

	}
}

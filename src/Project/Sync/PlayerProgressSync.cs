/*
 * Keeps the player's progress in step with a Parse userData row keyed by profile id, and sends the
 * total score to the current leaderboard. Update works as a small state machine: when online and
 * not already syncing, a pending load runs first, and a pending save starts only after a load has
 * fetched or created the row. A load merges the cloud copy into local progress and then requests a
 * save. A failed load or save is retried after tryingDelay seconds. Progress-updated events
 * request a save, and losing focus requests a reload.
 */
using UnityEngine;
using Project.Events;
using System.Collections;
using System;
using System.Threading.Tasks;
using Parse;

namespace Project.Sync
{
	public class PlayerProgressSync : MonoBehaviour, IEventListener<PlayerEvent>
	{
		[SerializeField]
		private float tryingDelay = 30f;
		
		void IEventListener<PlayerEvent>.HandleEvent (PlayerEvent e) {
			if (e.Special == PlayerEvent.PROGRESS_UPDATED) {
				// Marks a save as pending and sends the new total to the leaderboard at once,
				// separately from the cloud save.
				_updateRequired = true;
				updateLeaderboard();
			}
		}

		/// <summary>
		/// The player's total score goes to the leaderboard, which is loaded again after.
		/// </summary>
		private void updateLeaderboard () {
			// The board is refreshed whatever error the callback receives.
			Services.LeaderboardService.UpdateLeaderboard(Leaderboard.Current.Id, App.Player.ProfileId, App.Player.Progress.TotalScore, (error) => Leaderboard.Current.Refresh());
		}
		
		/// <summary>
		/// Starts true, but no save runs until a load has fetched or created _userData.
		/// </summary>
		private bool _updateRequired = true; 
		private bool _loadingRequired = true;
		/// <summary>
		/// Set while a load or save coroutine runs, so Update never starts a second one alongside
		/// it.
		/// </summary>
		private bool _syncing = false;
		
		private float _loadingTimer = 0f;
		private float _updateTimer = 0f;

		private ParseObject _userData;
		
		private IObjectSerializer _serializer = new Object2JsonSerializer();
		
		void Start () {
			_loadingRequired = true;
		}
		
		void Update () {
			// An expired leaderboard is loaded for the signed-in player and their contacts.
			if (Social.SocialData.IsAvailable() && Leaderboard.Current.IsExpired() && !Leaderboard.Current.IsUpdating()) {
				Services.LeaderboardService.LoadLeaderboard(Leaderboard.Current, Social.SocialData.Current.GetProfileIds(true), null);
			}

			if (_syncing) {
				return;
			}

			if (Application.internetReachability == NetworkReachability.NotReachable) {
				return;
			}

			// Retry countdown after a failed load; reaching zero requests the load again, e.g.
			// with tryingDelay 30 a failed load is retried about 30 seconds later.
			if (_loadingTimer > 0) {
				_loadingTimer -= Time.deltaTime;
				if (_loadingTimer <= 0f) {
					_loadingRequired = true;
				}
			}
			
			if (_loadingRequired) {
				// Without a profile id the coroutine ends at once and leaves the flag set, so the
				// load is attempted again each frame until a profile id is available.
				StartCoroutine(internalLoadFromCloud(App.Player));
			}
			else {
				if (_updateTimer > 0) {
					_updateTimer -= Time.deltaTime;
					if (_updateTimer <= 0f) {
						_updateRequired = true;
					}
				}
				if (_updateRequired && _userData != null) {
					StartCoroutine(internalSaveToCloud(App.Player));
				}
			}
		}

		private void OnApplicationFocus (bool value) {
			if (!value) {
				_loadingRequired = true;
			}
		}

		private void OnEnable () {
			Notification<PlayerEvent>.AddListener(this);
		}
		
		private void OnDisable () {
			Notification<PlayerEvent>.RemoveListener(this);
		}

		// parse code
		
		// userData table
		// object id
		// "userId" - uniqueid
		// "progress" - serialized progress string
		
		private IEnumerator internalSaveToCloud (IPlayer player, Action<bool> callback = null) {
			if (string.IsNullOrEmpty(player.ProfileId)) {
				if (callback != null) {
					callback.Invoke(false);
				}
				yield break;
			}
			
			_syncing = true;
			// Cleared before the upload, so a progress event that arrives during it requests
			// another save.
			_updateRequired = false;
			
			var userId = player.ProfileId;
			
			Debug.Log("Saving progress to cloud...");
			
			_userData["userId"] = userId;
			// The whole progress goes up as one serialized string in the progress field.
			_userData["progress"] = ((ISyncData)player.Progress).GetSyncData(_serializer);
			var t = _userData.SaveAsync();
			while (!t.IsCompleted) {
				yield return null;
			}
			if (t.IsFaulted || t.IsCanceled) {
				Debug.LogWarning("Saving progress to cloud failed.");
				// A failure schedules a retry instead of trying again on the next frame.
				_updateTimer = tryingDelay;
				if (callback != null) {
					callback(false);
				}
			}
			else {
				Debug.Log("Saving progress to cloud success.");
				if (callback != null) {
					callback(true);
				}
			}
	
			_syncing = false;
		}

		private IEnumerator internalLoadFromCloud (IPlayer player, Action<bool> callback = null) {
			if (string.IsNullOrEmpty(player.ProfileId)) {
				if (callback != null) {
					callback.Invoke(false);
				}
				yield break;
			}

			Debug.Log("Loading progress from cloud...");

			_syncing = true;
			_loadingRequired = false;
			// Cleared so that no save starts from an old row while the load is pending; after a
			// failed load it stays null, and saves wait for the retried load.
			_userData = null;

			var userId = player.ProfileId;
			
			// load from cloud
			ParseQuery<ParseObject> q = ParseObject.GetQuery("userData");
			q = q.WhereEqualTo("userId", userId);
			Task<ParseObject> t = q.FirstOrDefaultAsync();
			while (!t.IsCompleted) {
				yield return null;
			}
			if (t.IsFaulted || t.IsCanceled) {
				Debug.LogWarning("Loading progress from cloud faulted");
				_loadingTimer = tryingDelay;
				if (callback != null) {
					callback(false);
				}
			}
			else {
				Debug.Log("Loading progress from cloud success");
				// A found row is merged into local progress, not used to replace it.
				if (t.Result != null) {
					_userData = t.Result;
					((ISyncData)player.Progress).SetSyncData(_serializer, _userData.Get<string>("progress"));
					Notification<PlayerEvent>.Notify(new PlayerEvent(player, PlayerEvent.PROGRESS_SYNCHRONIZED));
				}
				else {
					// No row exists yet, so one is created here and written by the next save.
					_userData = new ParseObject("userData");
					_userData["userId"] = userId;
				}
				// Saves after every successful load so the merged state reaches the cloud, and the
				// score played before signing in reaches the leaderboard.
				_updateRequired = true;
				updateLeaderboard();
				if (callback != null) {
					callback(true);
				}
			}
			
			_syncing = false;
		}
		
	}
}

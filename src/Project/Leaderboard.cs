/*
 * Keeps a score table per id, with one static current table, ranked by score. Changes go through
 * BeginUpdate and EndUpdate, which keep a nesting counter. The first Begin raises OnBeginUpdate.
 * The last End sorts the table, renumbers ranks, sets a ten-minute expiry and raises OnUpdated.
 * Ranks are therefore stale while an update is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Project
{
    /// <summary>
    /// Таблица лидеров.
    /// </summary>
    public class Leaderboard
    {
        /// <summary>
        /// Окончательное время обновления.
        /// </summary>
        public const float EXPIRATION_TIME = 600f;

        /// <summary>
        /// Текущий экземпляр таблицы.
        /// </summary>
        private static Leaderboard _current = new Leaderboard("main");

        /// <summary>
        /// Happens when needed update.
        /// </summary>
        public static event Action OnBeginUpdate;

        /// <summary>
        /// Происходит при обновлении.
        /// </summary>
        public static event Action OnUpdated;

        /// <summary>
        /// Текущая таблица.
        /// </summary>
        public static Leaderboard Current
        {
            get { return _current; }
        }

        private string _id;
        private List<LeaderboardScore> _scores = new List<LeaderboardScore>();
        /// <summary>
        /// Realtime deadline; it is 0 until the first completed update, so a new table starts
        /// expired.
        /// </summary>
        private float _expiredTime;
        private int _updateCount;

        public Leaderboard(string id)
        {
            _id = id;
        }

        public bool IsExpired()
        {
            // Uses unscaled time since startup, so changing the time scale does not delay expiry.
            return _expiredTime < Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Refresh leaderboard.
        /// </summary>
        public void Refresh()
        {
            // Setting the deadline to 0 makes the table expired at once without touching the
            // scores.
            _expiredTime = 0;
        }

        public string Id
        {
            get { return _id; }
        }

        public int Count
        {
            get { return _scores.Count; }
        }

        public LeaderboardScore this[int i]
        {
            get { return _scores[i]; }
        }

        public LeaderboardScore[] GetScores()
        {
            // A copy, so callers cannot reorder or resize the table.
            return _scores.ToArray();
        }

        public void BeginUpdate()
        {
            // Only the outermost call announces the start, so nested updates raise OnBeginUpdate
            // once.
            if (_updateCount == 0)
            {
                if (OnBeginUpdate != null)
                {
                    OnBeginUpdate();
                }
            }

            _updateCount++;
        }

        public void Clear()
        {
            BeginUpdate();
            _scores.Clear();
            EndUpdate();
        }

        private void Sort()
        {
            // Sorts by score, highest first. With scores 50, 80 and 30 the ranks become 80 → 1, 50
            // → 2, 30 → 3. Tied scores still get distinct ranks.
            _scores.Sort((LeaderboardScore l1, LeaderboardScore l2) => { return l2.score - l1.score; });

            for (var i = 0; i < _scores.Count; i++)
            {
                _scores[i].rank = i + 1;
            }
        }

        public void AddScore(LeaderboardScore lbScore)
        {
            BeginUpdate();
            _scores.Add(lbScore);
            EndUpdate();
        }

        public bool UpdateScore(string userId, int score)
        {
            // Null or empty ids are never stored.
            if (string.IsNullOrEmpty(userId))
            {
                return false;
            }

            var lbScore = FindScore(userId);

            if (lbScore == null)
            {
                BeginUpdate();

                lbScore = new LeaderboardScore(userId);
                lbScore.score = score;
                _scores.Add(lbScore);

                EndUpdate();

                return true;
            }

            // Only a higher score replaces an existing one; an equal or lower score changes
            // nothing and raises no event.
            if (score > lbScore.score)
            {
                BeginUpdate();
                lbScore.score = score;
                EndUpdate();

                return true;
            }

            return false;
        }

        public LeaderboardScore FindScore(string userId)
        {
            // Returns the first entry with this id, or null.
            return _scores.Find((LeaderboardScore l) => { return l.userId == userId; });
        }

        public int GetUserRank(string userId)
        {
            var score = FindScore(userId);

            if (score != null)
            {
                return score.rank;
            }

            // Missing users have no rank: 0.
            return 0;
        }

        public bool IsUpdating()
        {
            return _updateCount > 0;
        }

        public void EndUpdate()
        {
            // An unmatched EndUpdate at zero is ignored.
            if (_updateCount > 0)
            {
                _updateCount--;

                if (_updateCount == 0)
                {
                    Sort();
                    // Expiry is counted from the end of the outermost update.
                    _expiredTime = Time.realtimeSinceStartup + EXPIRATION_TIME;

                    if (OnUpdated != null)
                    {
                        OnUpdated();
                    }
                }
            }
        }
    }
}

/*
 * Collects noteworthy outcomes so they can be checked and then cleared as a batch: taken bonuses,
 * completed achievements, the last opened game, and the new record and new rank flags. Global is
 * one shared static instance.
 */
using UnityEngine;
using Project.Bonuses;

namespace Project
{
    /// <summary>
    /// Happened events.
    /// </summary>
    public class HappenedEvents
    {
        /// <summary>
        /// The lists are readonly references that Reset clears in place, so code holding them keeps
        /// seeing the same list afterwards.
        /// </summary>
        public readonly System.Collections.Generic.List<BonusInfo> TakenBonuses = 
            new System.Collections.Generic.List<BonusInfo>();
        public readonly System.Collections.Generic.List<Achievement> CompletedAchievements = 
            new System.Collections.Generic.List<Achievement>();
        public Game LastOpenedGame;
        public bool NewRecordReached;
        public bool NewRankReached;

        /// <summary>
        /// Глобальные события.
        /// </summary>
        public static readonly HappenedEvents Global = new HappenedEvents();

        /// <summary>
        /// Является ли список пустым.
        /// </summary>
        public bool IsEmpty()
        {
            // Empty only when all five fields are at their reset values.
            return LastOpenedGame == null && 
                !NewRankReached &&
                !NewRecordReached &&
                TakenBonuses.Count == 0 && 
                CompletedAchievements.Count == 0;
        }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        public void Reset()
        {
            LastOpenedGame = null;
            NewRecordReached = false;
            NewRankReached = false;
            TakenBonuses.Clear();
            CompletedAchievements.Clear();
        }
    }
}

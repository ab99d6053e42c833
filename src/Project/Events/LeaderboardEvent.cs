using Project;

namespace Project.Events
{
    /// <summary>
    /// Leaderboard event.
    /// </summary>
    public class LeaderboardEvent : ExtendedEvent
    {
        /// <summary>
        /// Таблица лидеров загружена.
        /// </summary>
        public static readonly EventSpecial LOADED = new EventSpecial("Leaderboard loaded");

        /// <summary>
        /// Таблица лидеров обновлена.
        /// </summary>
        public static readonly EventSpecial UPDATED = new EventSpecial("Leaderboard updated");

        /// <summary>
        /// Таблица лидеров.
        /// </summary>
        /// <value>The leaderboard.</value>
        public Leaderboard Leaderboard
        {
            // Set only by the constructor.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Project.Events.LeaderboardEvent"/> class.
        /// </summary>
        /// <param name="leaderboard">Таблица лидеров.</param>
        /// <param name="special">Особое событие.</param>
        public LeaderboardEvent(Leaderboard leaderboard, EventSpecial special)
            : base(special)
        {
            Leaderboard = leaderboard;
        }
    }
}

using UnityEngine;
using System;
using Project.Events;

namespace Project
{
    /// <summary>
    /// Игровой контекст.
    /// </summary>
    public class GameplayContext : IGameplayContext
    {
        /// <summary>
        /// Игра.
        /// </summary>
        private Game _game;

        /// <summary>
        /// Результат.
        /// </summary>
        private GameResult _result;

        /// <summary>
        /// Предыдущий результат.
        /// </summary>
        private GameResult _prevResult;

        /// <summary>
        /// Время.
        /// </summary>
        private MGTime _time;

        /// <summary>
        /// Режим сложности.
        /// </summary>
        private DifficultyMode _difficulty = DifficultyMode.Normal;

        /// <summary>
        /// Set of difficulty parameters.
        /// </summary>
        private DifficultyParameters _difficultyParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="Project.GameplayContext"/> class.
        /// </summary>
        /// <param name="game">Игра.</param>
        /// <param name="diffMode">Difficulty mode.</param>
        public GameplayContext(Game game, DifficultyMode diffMode = DifficultyMode.Normal)
        {
            _game = game;
            _result = new GameResult();
            // Snapshot taken at construction, so NewRecordReached compares against the record held
            // before this session even after FixResults overwrites progress.
            _prevResult = App.Player.Progress.GetGameResult(_game.id).MakeClone();
            _time = new MGTime();
            _difficulty = diffMode;
            // Star and completion thresholds are fixed for the context's lifetime; changing
            // difficulty needs a new context.
            _difficultyParameters = _game.difficulty.GetParameters(_difficulty);
        }

        /// <summary>
        /// Resets the non-persistent data of the context.
        /// </summary>
        public void Reset()
        {
            // Reset clears the timer and score but keeps the game, difficulty and the
            // previous-result snapshot.
            _time.Reset().SetLimit(_game.timeLimit);
            _result.Reset();
        }

        /// <summary>
        /// Updates the context.
        /// </summary>
        /// <param name="baseDeltaTime">Base delta time.</param>
        public void Update(float baseDeltaTime)
        {
            _time.Update(baseDeltaTime);
            // Completion and stars are recomputed every frame from the current score, so they are
            // never stale by more than one update.
            _result.completion = _difficultyParameters.GetCompletion(_result.score);
            _result.stars = _difficultyParameters.GetReachedStars(_result.score);
            _result.duration = _time.Value;
            // Both durations take the same timer value here.
            _result.realDuration = _time.Value;
            _result.changedAt = System.DateTime.UtcNow;
        }

        /// <summary>
        /// Режим сложности игры.
        /// </summary>
        /// <value>The difficulty.</value>
        public DifficultyMode Difficulty
        {
            get { return _difficulty; }
        }

        /// <summary>
        /// Получает время.
        /// </summary>
        /// <value>Время.</value>
        public MGTime Time
        {
            get { return _time; }
        }

        /// <summary>
        /// Получает игру.
        /// </summary>
        /// <value>Игра.</value>
        public Game Game
        {
            get { return _game; }
        }

        /// <summary>
        /// Добавляет очки.
        /// </summary>
        /// <param name="value">Значение.</param>
        public void AddScore(int value)
        {
            _result.AddScore(value);
        }

        /// <summary>
        /// Добавляет предмет.
        /// </summary>
        /// <param name="itemId">Item identifier.</param>
        /// <param name="amount">Собираемое количество.</param>
        public void CollectItem(string itemId, int amount = 1)
        {
            _result.CollectedItems.AddValue(itemId, amount);
        }

        /// <summary>
        /// Возвращает количество собранных предметов.
        /// </summary>
        /// <param name="itemId">Item identifier.</param>
        public int GetItemCount(string itemId)
        {
            return _result.CollectedItems[itemId];
        }

        /// <summary>
        /// Score.
        /// </summary>
        /// <value>Score.</value>
        public int Score
        {
            get { return _result.score; }
        }

        /// <summary>
        /// Get number of reached stars.
        /// </summary>
        /// <value>The stars.</value>
        public int Stars
        {
            get { return _result.stars; }
        }

        /// <summary>
        /// Сохраняет результаты игры в прогрессе игрока.
        /// </summary>
        public void FixResults()
        {
            // The opened flag is carried over from the stored result so saving a round never
            // changes whether the game is unlocked.
            _result.opened = _prevResult.opened;

            // RESULT_CHANGED is sent only when progress reports the result as changed;
            // PROGRESS_UPDATED is always sent.
            if (App.Player.Progress.UpdateGameResult(_game.id, _result))
            {
                Notification<GameEvent>.Notify(new GameEvent(_game, GameEvent.RESULT_CHANGED));
            }

            Notification<PlayerEvent>.Notify(new PlayerEvent(App.Player, PlayerEvent.PROGRESS_UPDATED));
        }

        /// <summary>
        /// Получает значение, указывающее, был ли достигнут новый рекорд.
        /// </summary>
        /// <returns>Новый рекорд или нет.</returns>
        public bool NewRecordReached()
        {
            // Strictly greater: equalling the previous score is not a record.
            return _result.score > _prevResult.score;
        }

        /// <summary>
        /// Возвращает процент завершения.
        /// </summary>
        /// <returns>Процент завершения.</returns>
        public float GetCompletion()
        {
            return _difficultyParameters.GetCompletion(_result.score);
        }

        /// <summary>
        /// Возвращает количество очков, необходимых для достижения определенного количества звезд.
        /// </summary>
        /// <returns>The star score.</returns>
        /// <param name="starNum">Номер звезды.</param>
        public int GetStarScore(int starNum)
        {
            return _difficultyParameters.GetStarScore(starNum);
        }

        /// <summary>
        /// Same value Update stores in the result, but computed on demand without waiting for the
        /// next update.
        /// </summary>
        public int GetReachedStars()
        {
            return _difficultyParameters.GetReachedStars(_result.score);
        }
    }

}

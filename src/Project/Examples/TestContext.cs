/*
 * Holds a whole round in memory. Reset restarts the clock with the game's time limit and clears
 * the score and items. Update has to be called each frame to move the clock. Score, stars and
 * completion are read from the game's difficulty parameters for the fixed difficulty.
 */
using UnityEngine;

namespace Project.Examples
{
	/// <summary>
	/// Context for a game scene started on its own, without the app: a test game of 30 seconds at
	/// normal difficulty; nothing is saved.
	/// </summary>
	public class TestContext : IGameplayContext
	{
		readonly Game _game;
		readonly MGTime _time = new MGTime();
		readonly ItemsData _items = new ItemsData();
		int _score;

		public TestContext()
		{
			// The game is made at run time, not loaded as an asset, so its settings are the Game
			// type's defaults.
			_game = ScriptableObject.CreateInstance<Game>();
			_game.name = "test";
		}

		public void Update(float baseDeltaTime)
		{
			_time.Update(baseDeltaTime);
		}

		public void Reset()
		{
			// Reset hands back the stopped clock so the limit goes onto it; the clock stays
			// stopped until something calls Time.Start.
			_time.Reset().SetLimit(_game.timeLimit);
			_items.Clear();
			_score = 0;
		}

		public DifficultyMode Difficulty
		{
			get { return DifficultyMode.Normal; }
		}

		public Game Game
		{
			get { return _game; }
		}

		public int Score
		{
			get { return _score; }
		}

		public int Stars
		{
			get { return GetReachedStars(); }
		}

		public void AddScore(int value)
		{
			_score += value;
		}

		public void CollectItem(string itemId, int amount = 1)
		{
			_items.AddValue(itemId, amount);
		}

		public int GetItemCount(string itemId)
		{
			// An id never collected reads as 0 through the ItemsData indexer.
			return _items[itemId];
		}

		public MGTime Time
		{
			get { return _time; }
		}

		public bool NewRecordReached()
		{
			return false;
		}

		public void FixResults()
		{
		}

		public float GetCompletion()
		{
			return Parameters.GetCompletion(_score);
		}

		public int GetStarScore(int starNum)
		{
			return Parameters.GetStarScore(starNum);
		}

		public int GetReachedStars()
		{
			return Parameters.GetReachedStars(_score);
		}

		/// <summary>
		/// It is looked up on every access, so it follows any change to the game's difficulty
		/// settings.
		/// </summary>
		DifficultyParameters Parameters
		{
			get { return _game.difficulty.GetParameters(Difficulty); }
		}
	}
}

/*
 * A Game asset describes one game: scene, title, description, time limit and difficulty settings,
 * loaded from Resources under Games/ by its asset name, which is also its id. DifficultySettings
 * picks the easy, normal or hard parameters, which turn a score into stars and completion through
 * the starScores thresholds.
 */
using UnityEngine;

namespace Project
{
	[System.Serializable]
	public class DifficultyParameters
	{
		[Tooltip("Длительность раунда (в секундах), если 0 то бесконечный")]
		public float time=30;
		[Tooltip("Инкремент освоения игры в режиме Easy (в процентах за игру)")]
		public float masteringEasy=2;
		[Tooltip("Инкремент освоения игры в режиме Normal (в процентах за игру)")]
		public float masteringNormal=2;
		[Tooltip("Инкремент освоения игры в режиме Hard (в процентах за игру)")]
		public float masteringHard=5;
		[Tooltip("Очки для каждой из пяти звёзд")]
		public int[] starScores=new int[]{50,100,150,200,250};
		[Tooltip("Множитель скорости игры")]
		public float speedKoef=1;
		
		/// <summary>
		/// Score needed for the star with this number (1 to 5).
		/// </summary>
		public int GetStarScore(int starNum)
		{
			// Out-of-range numbers are clamped: with the default scores, starNum 0 gives 50 and
			// starNum 7 gives 250.
			return starScores[Mathf.Clamp(starNum,1,starScores.Length)-1];
		}
		
		/// <summary>
		/// Number of stars whose score the given score reaches.
		/// </summary>
		public int GetReachedStars(int score)
		{
			int stars=0;
			// Counts every threshold at or below the score, in any order; with the defaults, 120
			// passes 50 and 100 and gives 2.
			for(int i=0;i<starScores.Length;i++)
			{
				if(score>=starScores[i])
				{
					stars++;
				}
			}
			return stars;
		}
		
		/// <summary>
		/// Share of the last star's score reached, from 0 to 1.
		/// </summary>
		public float GetCompletion(int score)
		{
			// Measured against the last threshold: 125 of 250 gives 0.5, and any score of 250 or
			// more gives 1.
			return Mathf.Clamp01((float)score/GetStarScore(starScores.Length));
		}
	}
	
	[System.Serializable]
	public class DifficultySettings
	{
		public DifficultyParameters easy=new DifficultyParameters();
		public DifficultyParameters normal=new DifficultyParameters();
		public DifficultyParameters hard=new DifficultyParameters();
		
		public DifficultyParameters GetParameters(DifficultyMode difficulty)
		{
			switch(difficulty)
			{
				case DifficultyMode.Easy:
					return easy;
				case DifficultyMode.Normal:
					return normal;
				case DifficultyMode.Hard:
					return hard;
			}
			// A mode outside the three cases gets null, which callers must handle.
			return null;
		}
	}
	
	public class Game:ScriptableObject
	{
		private const string DEFAULT_PATH="Games/";
		
		[Header("Основное")]
		[Tooltip("Сцена, содержащая игру")]
		public string sceneName;
		[Tooltip("Название")]
		public string title;
		[Multiline]
		[Tooltip("Описание игры")]
		public string description;
		
		[Header("Условия")]
		[Tooltip("Лимит времени")]
		public float timeLimit=30;
		
		[Space(20)]
		[Tooltip("Коэффициенты сложности игры")]
		public DifficultySettings difficulty=new DifficultySettings();
		
		public string id
		{
			get { return name; }
		}
		
		public Texture GetPicture()
		{
			// Tries Games/ plus the asset name plus _img, then Games/unknown_img; the result is
			// null when neither texture exists.
			var picture=Resources.Load(DEFAULT_PATH+name+"_img",typeof(Texture)) as Texture;
			if(picture==null)
			{
				picture=Resources.Load("Games/unknown_img",typeof(Texture)) as Texture;
			}
			return picture;
		}
		
		/// <summary>
		/// Returns null when no Game asset with this id exists under Games/.
		/// </summary>
		public static Game LoadByGameId(string gameId)
		{
			return Resources.Load<Game>(DEFAULT_PATH+gameId);
		}
	}
	
}

/*
 * Defines an achievement asset with display text, an optional owning game and legacy goal
 * parameters. Its id is the asset name, which also locates its picture under Resources.
 */
using UnityEngine;

namespace Project
{
	public class Achievement : ScriptableObject 
	{
		private const string DEFAULT_PATH = "Achievements/";
		
		[Tooltip("Название")]
		[Header("Основное")]
		public string title;
		[Multiline]
		[Tooltip("Полное описание достижения")]
		public string description;
		[Tooltip("Игра, в которой нужно получить достижение")]
		public Game game;

		[Header("Параметры (устаревшие)")]
		[SerializeField][Tooltip("Time in game")]
		public float actualTime;
		[Tooltip("Item you should collect")]
		[SerializeField]
		public Item item;
		[SerializeField][Tooltip("Amount of item")]
		public int itemAmount;
		[SerializeField][Tooltip("Score required to reach")]
		public int scoreAmount;

		/// <summary>
		/// The id equals the asset name, so renaming the asset changes the id.
		/// </summary>
		public string id
		{
			get { return name; }
		}

		public Texture GetPicture()
		{
			// Loads Achievements/ plus the asset name as a Texture, and returns null if nothing
			// matching is found.
			return Resources.Load(DEFAULT_PATH + name, typeof(Texture)) as Texture;	
		}

		public string FormatText(string text)
		{
			text = text.Replace("{desc}", description);
			text = text.Replace("{title}", title);
			// Without a game, any {game.title} placeholder is left in the text as is.
			if (game != null) text = text.Replace("{game.title}", game.title);
			return text;
		}
	}
}

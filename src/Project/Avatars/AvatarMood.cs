namespace Project.Avatars
{
	// Mood of Avatar
	public static class AvatarMood
	{
		// Используются по-умолчанию
		public const string IDLE    = "idle"; // Обычное состояние
		/// <summary>
		/// These are raw lowercase strings, so anything comparing against them must match the case
		/// exactly.
		/// </summary>
		public const string FUNNY   = "funny"; // Когда реагирует забавно
		public const string SAD     = "sad"; // Эмоции грусти
		public const string WAITING = "waiting"; // Дожидается выполнения долгой задачи
		public const string WON     = "won"; // Одержал победу
		public const string LOSE    = "lose"; // Поражение
	}
}

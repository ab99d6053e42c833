namespace Project
{
	public static class ArrayExtensions
	{
		/// <summary>
		/// Shuffles the array in place (Fisher-Yates on UnityEngine.Random).
		/// </summary>
		public static void Shuffle<T>(this T[] array)
		{
			for (int i = array.Length - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				var t = array[i];
				array[i] = array[j];
				array[j] = t;
			}
		}
	}
}

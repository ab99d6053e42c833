namespace Project.Collections
{
	// История просмотренных элементов
	public interface IHistory<T>
	{
		/// <summary>
		/// Pop removes and returns the newest item, while Last returns it without removing it.
		/// </summary>
		void Clear();
		
		// Добавить элемент в историю
		void Push(T item);
		
		// Вернуть последний увиденный элемент
		T Pop();
	
		// Посмотреть последний элемент
		T Last();
	}
}

using System.Collections.Generic;

namespace Project.Collections
{
	/// <summary>
	/// A history that keeps the newest size items; when it is empty, Pop and Last give the
	/// default item.
	/// </summary>
	public class History<T> : IHistory<T>
	{
		readonly int _size;
		readonly T _defaultItem;
		readonly List<T> _items = new List<T>();

		public History(int size, T defaultItem)
		{
			_size = size;
			_defaultItem = defaultItem;
		}

		public void Clear()
		{
			_items.Clear();
		}

		public void Push(T item)
		{
			_items.Add(item);
			if (_items.Count > _size)
			{
				_items.RemoveAt(0);
			}
		}

		public T Pop()
		{
			if (_items.Count == 0)
			{
				return _defaultItem;
			}
			var item = _items[_items.Count - 1];
			_items.RemoveAt(_items.Count - 1);
			return item;
		}

		public T Last()
		{
			return _items.Count == 0 ? _defaultItem : _items[_items.Count - 1];
		}
	}
}

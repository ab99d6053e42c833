using System.Collections.Generic;

namespace JalbeBex
{
    /// <summary>
    /// Values by key in memory; with keepNulls a null value is cached too, so it is not asked for
    /// again.
    /// </summary>
    public class MemoryCache<T>
    {
        private readonly bool _keepNulls;
        private readonly Dictionary<string, T> _items = new Dictionary<string, T>();

        public MemoryCache(bool keepNulls)
        {
            _keepNulls = keepNulls;
        }

        public bool Cached(string key)
        {
            return _items.ContainsKey(key);
        }

        public T Get(string key)
        {
            T value;
            return _items.TryGetValue(key, out value) ? value : default(T);
        }

        public void Add(string key, T value)
        {
            if (value == null && !_keepNulls)
                return;

            _items[key] = value;
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}

/*
 * Fetches textures by URL through a shared memory cache and answers through a callback. The answer
 * comes at once for an empty URL or a cached entry, or after an asynchronous WebRequest. A null
 * texture, cached or downloaded, is replaced by the default texture in the callback.
 */
using UnityEngine;
using System;

namespace JalbeBex
{
    public class WebTextureCache
    {
        public static WebTextureCache Global = new WebTextureCache();

        private MemoryCache<Texture2D> _textures = new MemoryCache<Texture2D>(true);

        public WebTextureCache()
        {
        }

        public void GetTexture(string url, Action<Texture2D> callback)
        {
            GetTexture(url, null, callback);
        }

        public void GetTexture(string url, Texture2D defaultTexture, Action<Texture2D> callback)
        {
            // Without a callback nothing is fetched or cached.
            if (callback == null)
                return;

            if (string.IsNullOrEmpty(url))
            {
                callback(defaultTexture);
                return;
            }

            Texture2D texture = null;
            if (_textures.Cached(url))
            {
                texture = _textures.Get(url);
                if (texture == null)
                    texture = defaultTexture;

                callback(texture);
                return;
            }

            WebRequest.To(url).
                ExecuteAsync((response) =>
                    {
                        Texture2D loadedTexture = response.texture;
                        // The texture is stored before the null check, so the cache holds the raw
                        // download result, not the default.
                        _textures.Add(url, loadedTexture);

                        if (loadedTexture == null)
                            loadedTexture = defaultTexture;

                        callback(loadedTexture);
                    });
        }

        public void Clear()
        {
            _textures.Clear();
        }
    }
}

/*
 * Drives one WebRequest to completion on its own GameObject that survives scene loads. Start runs
 * Execute only when a request was set. Execute builds and awaits the WWW, stores session cookies,
 * runs the callback, then frees the WWW and destroys its object.
 */
using UnityEngine;
using System.Collections;
using System;

namespace JalbeBex
{
    public class WebRequestAsyncExecutor : MonoBehaviour, IDisposable
    {
        public WebRequest request;
        public WebRequestCallback callback;

        private WWW www;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Start()
        {
            if (request == null)
                return;

            StartCoroutine(Execute());
        }

        /// <summary>
        /// Destroying the object early stops the coroutine and frees an unfinished WWW through
        /// Dispose.
        /// </summary>
        void OnDestroy()
        {
            Dispose();
        }                

        public void Dispose()
        {
            StopAllCoroutines();

            if (www != null)
            {
                www.Dispose();
                www = null;
            }
        }

        IEnumerator Execute()
        {
            www = request.MakeWWW();

            yield return www;

            request.ApplyResponse(www);

            if (callback != null)
            {
                callback(www);
            }

            www.Dispose();
            www = null;

            Destroy(gameObject);
        }        
    }
}

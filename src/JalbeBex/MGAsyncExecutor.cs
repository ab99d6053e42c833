/*
 * Runs a caller's enumerator as a coroutine on its own new GameObject, named by the title, that
 * survives scene loads. Start launches Process, which logs the name, steps the enumerator to its
 * end and then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace JalbeBex
{
    public class MGAsyncExecutor : MonoBehaviour
    {
        private IEnumerator request;

        public static void ProcessRequest(IEnumerator request, string title)
        {
            if (request == null)
                return;

            GameObject go = new GameObject();
            go.name = title;
            MGAsyncExecutor executor = go.AddComponent<MGAsyncExecutor>();
            executor.request = request;

            DontDestroyOnLoad(go);
        }

        void Start()
        {
            StartCoroutine(Process());
        }

        void OnDestroy()
        {
        }

        IEnumerator Process()
        {
            MGDebug.Log(gameObject.name);

            // execute block of code here
            while (request != null && request.MoveNext())
            {
                // Passing Current through lets Unity honour any yield instruction the enumerator
                // returns before the next MoveNext.
                yield return request.Current;
            }

            Destroy(gameObject);
        }
    }
}

/*
 * Builds a URL request with an optional form and cookie session through the chained To, WithForm
 * and InSession calls, and turns it into a WWW in MakeWWW. ExecuteAsync hands the request to a new
 * WebRequestAsyncExecutor object. That object later calls MakeWWW, waits for the download, passes
 * the response to ApplyResponse so the session keeps its cookies, and runs the callback. MakeWWW
 * reads the fields only when the executor's coroutine runs.
 */
using UnityEngine;
using System;

namespace JalbeBex
{
    public class WebRequest
    {
        private string _url;
        private WebSession _session;
        private WWWForm _form;

        /// <summary>
        /// Construct Web Request
        /// </summary>
        /// <param name="url"></param>
        public WebRequest(string url)
        {
            _url = url;
        }

        /// <summary>
        /// Construct Web Request
        /// </summary>
        /// <param name="url"></param>
        public static WebRequest To(string url)
        {
            return new WebRequest(url);
        }

        /// <summary>
        /// Apply form to WWW request helper
        /// </summary>
        /// <param name="form"></param>
        public WebRequest WithForm(WWWForm form)
        {
            _form = form;
            return this;
        }

        /// <summary>
        /// Apply session helper
        /// </summary>
        /// <param name="session"></param>
        public WebRequest InSession(WebSession session)
        {
            _session = session;
            return this;
        }

        /// <summary>
        /// Store last session from this response
        /// </summary>
        public void ApplyResponse(WWW response)
        {
            // Without a session, the response's cookies are not kept.
            if (_session != null)
            {
                _session.StoreSession(response);
            }
        }

        /// <summary>
        /// Generate request
        /// </summary>
        public WWW MakeWWW()
        {
            // A null or empty URL gives null instead of a request.
            if (String.IsNullOrEmpty(_url))
                return null;

            WWW www = null;
            // Each session and form combination picks a WWW constructor. With a session, the
            // cookie header is added to the form's headers, or to empty ones, and the form data is
            // posted. A form without a session uses the form overload.
            if (_session != null && _form != null)
            {
                www = new WWW(_url, _form.data, _session.GetDictHeaders(_form));
            }
            else if (_session != null && _form == null)
            {
                www = new WWW(_url, null, _session.GetDictHeaders(null));
            }
            else if (_session == null && _form != null)
            {
                www = new WWW(_url, _form);
            }
            else if (_session == null && _form == null)
            {
                www = new WWW(_url);
            }

            return www;
        }

        public WebRequest ExecuteAsync(WebRequestCallback callback = null)
        {
            GameObject go = new GameObject();
            go.name = "Load " + _url;
            WebRequestAsyncExecutor executor = go.AddComponent<WebRequestAsyncExecutor>();
            executor.request = this;
            executor.callback = callback;

            return this;
        }

        /// <summary>
        /// True when the response's error text is null or empty.
        /// </summary>
        public static bool CheckResponse(WWW response)
        {
            return string.IsNullOrEmpty(response.error);
        }
    }
}

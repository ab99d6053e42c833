using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace JalbeBex
{
    /// <summary>
    /// Simple class to provide cookie based websessions
    /// </summary>
    public class WebSession
    {
        /// <summary>
        /// Table of server cookies
        /// </summary>
        private Hashtable _cookies = new Hashtable();

        /// <summary>
        /// Construct Web Session helper
        /// </summary>
        public WebSession()
        {
        }

        /// <summary>
        /// Store session data from server response
        /// </summary>
        /// <param name="response"></param>
        public void StoreSession(WWW response)
        {
            // Only Set-Cookie headers with a value are read.
            foreach (KeyValuePair<string, string> kvp in response.responseHeaders)
            {
                if (string.IsNullOrEmpty(kvp.Value))
                    continue;

                // Header names are compared case-insensitively.
                if (string.Compare(kvp.Key, "Set-Cookie", true,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    // handle cookies
                    string cookie = kvp.Value.Trim();
                    int separatorIndex = cookie.IndexOf('=');
                    if (separatorIndex == -1)
                        continue;

                    // The name is text before the first '=', and the value runs to the first ';'.
                    // "sid=abc; Path=/" stores sid = abc and ignores the attributes.
                    string name = cookie.Substring(0, separatorIndex);
                    int endIndex = cookie.IndexOf(';', separatorIndex + 1);
                    string value;
                    if (endIndex == -1)
                        value = cookie.Substring(separatorIndex + 1);
                    else
                        value = cookie.Substring(separatorIndex + 1, endIndex - (separatorIndex + 1));

                    // An empty value, as in "sid=; Path=/", removes that cookie.
                    if (String.IsNullOrEmpty(value))
                        _cookies.Remove(name);
                    else
                        _cookies[name] = value;
                }
            }
        }

        /// <summary>
        /// Get web server session ID cookies
        /// </summary>
        private string GetCookie()
        {
            // Joins cookies as "a=1; b=2". Hashtable order is not defined, so the pair order can
            // vary.
            string cookie = string.Empty;
            foreach (DictionaryEntry kv in _cookies)
            {
                if (!string.IsNullOrEmpty(cookie))
                    cookie += "; ";

                cookie += string.Format("{0}={1}", kv.Key.ToString(), kv.Value.ToString());
            }
            return cookie;
        }

        /// <summary>
        /// Clear session data
        /// </summary>
        public void Clear()
        {
            _cookies.Clear();
        }

        /// <summary>
        /// Log session info
        /// </summary>
        public void Log()
        {
            MGDebug.Log("Cookie:" + GetCookie());
        }

        /// <summary>
        /// Apply session to WWWForm headers and return headers table
        /// </summary>
        /// <param name="form"></param>
        public Hashtable GetHeaders(WWWForm form = null)
        {
            if (form == null)
                form = new WWWForm();

            // This writes the Cookie header into the form's own header table and returns that
            // table.
            Hashtable headers = form.headers;
            headers["Cookie"] = GetCookie();

            return headers;
        }

        /// <summary>
        /// Apply session to WWWForm headers and return headers table
        /// </summary>
        /// <param name="form"></param>
        public Dictionary<String, String> GetDictHeaders(WWWForm form = null)
        {
            if (form == null)
                form = new WWWForm();

            // A copy of the form headers, such as Content-Type, with the Cookie header set last so
            // it overrides any form value.
            Dictionary<String, String> headers = new Dictionary<string, string>();

            foreach (string key in form.headers.Keys)
            {
                headers[key] = form.headers[key].ToString();
            }

            headers["Cookie"] = GetCookie();

            return headers;
        }
    }
}

using UnityEngine;

namespace JalbeBex
{
    /// <summary>
    /// Gets the finished request; check it with WebRequest.CheckResponse.
    /// </summary>
    public delegate void WebRequestCallback(WWW response);
}

using UnityEngine;

/// <summary>
/// Static Debug helper with logging into javascript on web player.
/// </summary>
public static class MGDebug
{
    public static void Log(string text)
    {
        // Always logs to the Unity console. The browser console gets a copy only in the web
        // player.
        Debug.Log(text);

        // log into js console
        if (Application.isWebPlayer)
        {
            Application.ExternalCall("console.log", text);
        }
    }

    public static void LogWarning(string text)
    {
        Debug.LogWarning(text);

        // log into js console
        if (Application.isWebPlayer)
        {
            // Both warnings and errors go through console.log, marked only by their prefix.
            Application.ExternalCall("console.log", "WARNING: " + text);
        }
    }

    public static void LogError(string text)
    {
        Debug.LogError(text);

        // log into js console
        if (Application.isWebPlayer)
        {
            Application.ExternalCall("console.log", "ERROR: " + text);
        }
    }
}

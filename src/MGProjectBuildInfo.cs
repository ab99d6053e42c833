/*
 * Holds the app name, version numbers and external scene-bundle settings as a ScriptableObject,
 * reached through the lazily loaded current singleton. The version string joins major, two-digit
 * minor and a timestamp build number. The full app name built from it, plus the platform name,
 * forms the folder part of external bundle URLs. Each version bump refreshes the build number, and
 * OnEnable repairs negative or empty serialized values.
 */
using System;
using UnityEngine;

/// <summary>
/// Project build version and external bundle info
/// </summary>
public class MGProjectBuildInfo : ScriptableObject
{
    public const string ASSET_NAME = "ProjectBuildInfo";
    public const string ASSET_PATH = "Assets/_Project/Resources/ProjectBuildInfo.asset";
    public const string BUNDLES_PATH = "/Bundles";

    #region Serialize Fields

    public string appName = "app";

    [Header("Version")]
    [SerializeField]
    private int majorVersion = 1;

    [SerializeField]
    private int minorVersion = 0;

    [SerializeField]
    private long buildVersion = 0;

    [Header("Bundles")]
    [SerializeField]
    private bool useExternalScenes = false;

    [SerializeField]
    private string[] externalScenes;

    [SerializeField]
    private string externalAppUrl = "http://";

    #endregion

    #region Singleton

    private static MGProjectBuildInfo _current = null;
    public static MGProjectBuildInfo current
    {
        get
        {
            if (_current == null)
            {
                // Loads the asset by name from a Resources folder. If none exists, an in-memory
                // instance with default field values is created, so later calls reuse it.
                _current = Resources.Load(ASSET_NAME, typeof(MGProjectBuildInfo)) as MGProjectBuildInfo;

                if (_current == null)
                {
                    _current = CreateInstance<MGProjectBuildInfo>();
                    _current.name = ASSET_NAME;
                }
            }
            return _current;
        }
    }

    #endregion

    #region externals

    public void SetExternalScenes(string[] scenes)
    {
        if (scenes == null)
            return;

        // Null is ignored and the existing list kept; the caller's array reference is stored as
        // is.
        this.externalScenes = scenes;
    }

    public string[] GetExternalScenes()
    {
        return this.externalScenes;
    }

    public bool SceneIsExternal(string sceneName)
    {
        if (!this.useExternalScenes)
            return false;

        if (this.externalScenes.Length == 0)
            return false;

        // Matching is exact, case-sensitive string equality.
        for (int i = 0; i < this.externalScenes.Length; i++)
        {
            if (this.externalScenes[i] == sceneName)
                return true;
        }

        return false;
    }

    public string GetExternalAppUrl()
    {
        return externalAppUrl + GetFullAppName() + "/";
    }

    public string GetExternalSceneUrl(string sceneName)
    {
        // With the defaults on Android and scene Level1, this is externalAppUrl followed by
        // "app.android.1.00.0/Bundles/Level1.unity3d".
        return externalAppUrl + GetFullAppName() + BUNDLES_PATH + "/" + sceneName + ".unity3d";
    }

    #endregion

    #region version

    public long BuildVersion
    {
        get { return buildVersion; }
    }

    public void UpdateBuildVersion()
    {
        // The UTC time formatted as yyMMddHHmm is read as a ten-digit number, so builds made later
        // in the same century get larger numbers.
        this.buildVersion = long.Parse(DateTime.UtcNow.ToString("yyMMddHHmm"));
    }

    public void IncMinorVersion()
    {
        // Minor runs up to 99; bumping from 99 moves to the next major with minor 0, e.g. 1.99
        // becomes 2.00.
        if (this.minorVersion < 99)
        {
            this.minorVersion += 1;
            this.UpdateBuildVersion();
        }
        else
        {
            this.IncMajorVersion();
        }
    }

    public void IncMajorVersion()
    {
        this.majorVersion += 1;
        this.minorVersion = 0;
        this.UpdateBuildVersion();
    }

    #endregion

    void OnEnable()
    {
        if (this.minorVersion < 0)
            this.minorVersion = 0;

        if (this.majorVersion < 0)
            this.majorVersion = 0;

        // A negative build number is reset to 1, not 0.
        if (this.buildVersion < 0)
            this.buildVersion = 1;

        if (string.IsNullOrEmpty(this.appName))
            this.appName = "app";
    }

    public string GetShortVersionString()
    {
        // Minor is zero-padded to two digits: major 1, minor 5 gives "1.05".
        return this.majorVersion.ToString() + "." + this.minorVersion.ToString("D2");
    }

    public string GetVersionString()
    {
        return this.GetShortVersionString() + "." + this.buildVersion.ToString();
    }

    public string GetFullAppName()
    {
        return appName + "." + GetRuntimePlatformName() + "." + GetVersionString();
    }

    public static string GetRuntimePlatformName()
    {
        string platformName;
        // Windows and macOS editors map to the same names as their players; unlisted platforms
        // give "other".
        if (Application.platform == RuntimePlatform.Android)
        {
            platformName = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformName = "ios";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer ||
                Application.platform == RuntimePlatform.WindowsEditor)
        {
            platformName = "windows";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.OSXEditor)
        {
            platformName = "osx";
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer ||
                 Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            platformName = "web";
        }
        else
        {
            platformName = "other";
        }
        return platformName;
    }
}

/*
 * Writes "v" plus the build's version string into this object's text at start.
 */
using UnityEngine;

namespace Project.HUD
{
    public class ProjectVersionHUD : MonoBehaviour
    {
        private void Start()
        {
            UIHelper.SetText(gameObject, "v" + MGProjectBuildInfo.current.GetVersionString());
        }
    }
}

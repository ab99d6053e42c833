/*
 * Draws two on-screen buttons that step the quality level up or down, applying expensive changes
 * too; the object persists across scene loads.
 */
using UnityEngine;

namespace JalbeBex.Tuning
{
    public class ChangeQuality : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(this);
        }

        public void OnGUI()
        {
            if (GUILayout.Button("Increase Quality Level"))
            {
                QualitySettings.IncreaseLevel(true);
            }

            if (GUILayout.Button("Decrease Quality Level"))
            {
                QualitySettings.DecreaseLevel(true);
            }
        }
    }
}

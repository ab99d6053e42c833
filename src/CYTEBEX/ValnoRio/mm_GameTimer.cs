/*
 * Shows the remaining game timer as a whole number on a child TextMesh while a game is running,
 * and blanks the text otherwise.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_GameTimer : MonoBehaviour
    {
        private TextMesh tm;
        // Use this for initialization
        void Start ()
        {
            tm = transform.GetComponentInChildren<TextMesh>();
        }
    
        // Update is called once per frame
        void Update ()
        {
             // Both a rules instance and an active game are required, and the cast truncates the
             // value, e.g. 12.8 shows as 12.
             if (mm_basicGameRules.inst && Project.Gameplay.IsPlaying)
                tm.text = ((int)Project.Gameplay.Context.Time.TimerValue).ToString();
             else 
                tm.text = string.Empty;
        }
    }
}

using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// Redraws the current score from the gameplay context every frame.
    /// </summary>
    public class mm_Score : MonoBehaviour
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
            tm.text = Project.Gameplay.Context.Score.ToString();
        }
    }
}

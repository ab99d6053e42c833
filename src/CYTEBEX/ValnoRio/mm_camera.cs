using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// Sizes the orthographic camera so screenHeight world units fill the screen height.
    /// </summary>
    public class mm_camera : MonoBehaviour
    {
        public float screenHeight = 768;
        public float overallScale = 1;
        // Use this for initialization
        void Start ()
        {
        
        }

        // Update is called once per frame
        void Update ()
        {
            // Orthographic size is half the height: 768 gives 384.
            camera.orthographicSize = screenHeight * 0.5f * overallScale;
        }
    }
}

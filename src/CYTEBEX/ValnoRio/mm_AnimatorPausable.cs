/*
 * Freezes the Animator on the same object while global gameplay is paused, and restores the speed
 * it had before once play resumes.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_AnimatorPausable : MonoBehaviour
    {
        private Animator anim;
        private float speed;
        // Use this for initialization
        void Start ()
        {
            anim = GetComponent<Animator>();
        }
    
        // Update is called once per frame
        void Update () {
            if (Project.Gameplay.Paused && anim.speed != 0)
            {
                speed = anim.speed;
                anim.speed = 0.0f;
            }
            // The speed != 0 check skips the restore when no nonzero speed was ever saved.
            if (!Project.Gameplay.Paused && anim.speed == 0 && speed != 0)
            {
                anim.speed = speed;
            }
        }
    }
}

/*
 * Gives wall collisions their own AudioSource. Pucks call it by event name, and it forwards to the
 * shared SoundController, which it fetches in Start after that controller has registered in Awake.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
    public class WallsSoundController : MonoBehaviour
    {
        private AudioSource audioSource;
        private SoundController soundController;

        private void Awake()
        {
            audioSource = this.GetComponent<AudioSource>();
            ObjectRiferences.wallsSoundController = this;
        }

        // Use this for initialization
        void Start()
        {
            soundController = ObjectRiferences.soundController;
        }

        public void WallsPlaySound(string nameEvent)
        {
            soundController.SoundPlay(audioSource, nameEvent);
        }
    }
}

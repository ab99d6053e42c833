/*
 * Plays named bonus sounds on this object's own AudioSource through the music game's shared sounds
 * controller. It registers in Awake and fetches the controller in Start, so BonusPlaySound needs
 * Start to have run.
 */
using UnityEngine;

namespace Games.ZenvotoMusic
{
    public class BonusSoundsSource : MonoBehaviour
    {
        private AudioSource audioSource;
        private SoundsController soundController;
        private void Awake()
        {
            audioSource = this.GetComponent<AudioSource>();
            ObjectRefernces.bonusSoundsSource = this;
        }

        // Use this for initialization
        void Start()
        {
            soundController = ObjectRefernces.soundsController;
        }

        public void BonusPlaySound( string nameEvent )
        {
            soundController.SoundPlay(audioSource, nameEvent);
        }
    }
}

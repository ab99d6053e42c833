/*
 * Plays named bonus sound events on this object's AudioSource through the shared sound controller.
 * It registers itself in ObjectRiferences during Awake so bonuses can find it in their Start.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
    public class BonusSoundsSource : MonoBehaviour
    {
		private AudioSource audioSource;
		private SoundController soundController;


        void Awake()
        {
			audioSource = GetComponent<AudioSource>();
			ObjectRiferences.bonusSoundsSource = this;
		}

        void Start()
        {
			soundController = ObjectRiferences.soundController;
        }

        public void BonusPlaySound(string nameEvent)
        {
			soundController.SoundPlay(audioSource, nameEvent);
        }
    }
}

/*
 * Plays named sound events on this object's own AudioSource through the shared SoundController, as
 * either a fixed sound or a random pick. It registers itself in Awake and fetches the controller
 * in Start.
 */
using UnityEngine;

namespace Games.ZenvotoHockey
{
	public class ZenvotoSoundController : MonoBehaviour {


		private	AudioSource	audioSource;
		private	SoundController soundController;
		
		private void 	Awake()
		{
			audioSource = GetComponent<AudioSource>();
			ObjectRiferences.zenvotoSoundController = this;
		}
		
		private void	Start () 
		{
			soundController = ObjectRiferences.soundController;	
		}
		
		public	void	ZenvotoPlaySound(string nameEvent)
		{
			soundController.SoundPlay(audioSource, nameEvent);
		}
		public	void	ZenvotoPlayRandomSound(string nameEvent)
		{
			soundController.RandomSoundPlay(audioSource, nameEvent);
		}
	}
}

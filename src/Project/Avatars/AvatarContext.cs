/*
 * Holds idle, funny and sad animation packs; its Start and Update do nothing.
 */
using UnityEngine;
using Project.Events;
using Project.Animations;

namespace Project.Avatars {
	public class AvatarContext : MonoBehaviour {

		[SerializeField] private AnimationInfoPack idlePack;
		[SerializeField] private AnimationInfoPack funnyPack;
		[SerializeField] private AnimationInfoPack sadPack;
	    
		void Start () {
	        
		}

		
		void Update () {
	        
		}
		
	}
}

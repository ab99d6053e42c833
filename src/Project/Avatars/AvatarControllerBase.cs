/*
 * Drives the mood animations of an avatar model. It finds or is handed an IAvatarModel, then plays
 * a random animation from a pack chosen by mood: on start, on click, and after a stretch of
 * idleness. Packs are loaded from Resources by avatar name and mood, with defaultPack as the
 * fallback. Subclasses pick the mood through GetAvatarMood and can extend InitController.
 */
using UnityEngine;

using Project.Animations;

namespace Project.Avatars {
	public class AvatarControllerBase : MonoBehaviour {

		[Header("Анимации настроений")]
		[SerializeField] private string avatarName = "Unknown";
		[SerializeField] private AnimationInfoPack defaultPack;

		[SerializeField] private bool animateOnClick = true;
		[SerializeField] private bool animateOnStart = false;
		[SerializeField] private float idleAnimationDelay = 20;

		// ============

		private float _idleTime;
		private IAvatarModel _avatarModel;
		
		void Start() {

			InitController();
		}

		/// <summary> Инициализация параметров контроллера </summary>
		protected virtual void InitController() {
			// A model the loader has handed on stays; otherwise the model is looked for among the
			// children.
			if( _avatarModel == null ) {
				_avatarModel = GetComponentInChildren( typeof(IAvatarModel) ) as IAvatarModel;
			}
			if( animateOnStart ) {
				AnimateAvatar();
			}
		}
		
		protected virtual void Update () {

			if( _avatarModel == null ) {
				return;
			}

			// Idle time counts only while the model is still. With a 20 second delay, the idle
			// pack is tried once 20 seconds pass, then again every frame until the model starts
			// animating, which resets the count.
			if( !_avatarModel.IsAnimating() ) {
				_idleTime += Time.deltaTime;
				if( _idleTime >=  idleAnimationDelay ) {
					AnimateAvatar("idle");
				
				}
			} else {
				_idleTime = 0;
			}
		}

		// ==========

		private void OnAvatarLoaded( IAvatarModel avatar ) {

			_avatarModel = avatar;
			InitController();
		}

		/// <summary>
		/// Does nothing without a model, while the model is animating, or when the pack or its
		/// random pick is null, so a new animation never cuts off a running one.
		/// </summary>
		private void AnimateAvatar( AnimationInfoPack animPack ) {
			
			if( _avatarModel == null ) {
				return;
			}
			
			if( _avatarModel.IsAnimating() ) {
				return;
			}
			
			if( animPack == null ) {
				return;
			}
			
			var animInfo = animPack.GetRandomAnimation();
			if( animInfo == null ) {
				return;
			}
			AudioClip soundClip = null;
			if( animInfo != null ) {
				soundClip = animInfo.GetRandomSound();
			}
			_avatarModel.AnimateModel( animInfo.AnimationName, soundClip  );
		}
		
		public void AnimateAvatar() {
			AnimateAvatar( GetAvatarMood() );
		}
		
		public void AnimateAvatar( string mood   ) {
			
			AnimationInfoPack animPack = GetAnimationPack( mood );
			AnimateAvatar( animPack );
		}
		
		// =============== Взаимодействие
		
		private void OnClick() {
			
			if( animateOnClick ) {
				AnimateAvatar();
			}
		}
		// ============== 
		protected virtual string GetAvatarMood() {
			return "idle";
		}
		
		protected AnimationInfoPack GetAnimationPack(string packName)
		{
			if (string.IsNullOrEmpty(packName))
			{
				return defaultPack;	
			}
	        
			var path = "Animations/"+ avatarName +"/" + packName;
			var pack = Resources.Load<AnimationInfoPack>( path );
			if( pack == null ) {
				pack = defaultPack;
			}
	        
			return pack;
		}
	}
}

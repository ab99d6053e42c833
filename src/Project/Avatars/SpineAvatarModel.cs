/*
 * Plays named Spine animations on a child SkeletonAnimation, with an optional sound, and tracks
 * whether one is running through the state's Start and End events. The handlers are attached in
 * Start, so until then IsAnimating reports busy and AnimateModel does nothing.
 */
using UnityEngine;
using Spine;

namespace Project.Avatars {

	public class SpineAvatarModel : MonoBehaviour, IAvatarModel {
		
		private bool _animating;
		private SkeletonAnimation _skeletonAnim;
		private Spine.AnimationState _state;
		private int _playLoopCount;
		
		private void Awake() {
			_skeletonAnim = GetComponentInChildren<SkeletonAnimation>();
			_skeletonAnim.Reset();
		}

		private void Start() {
			_state = _skeletonAnim.state;
			_state.Start += animStartHandle;
			_state.Complete += animCompleteHandle;
			_state.End += animEndHandle;
		}

		private void OnDestroy() {
			_state.Start -= animStartHandle;
			_state.Complete -= animCompleteHandle;
			_state.End -= animEndHandle;

			_state = null;
		}

		public void AnimateModel( string animationName, AudioClip soundClip ) {
			internalAnimate( animationName, soundClip );
		}

		public bool IsAnimating() {
			return _animating || _state == null;
		}

		private void internalAnimate( string animationName, AudioClip soundClip ) {
			
			if( _skeletonAnim == null ) {
				return;
			}
			
			if( _state == null ) {
				return;
			}
			
			if( _animating ) {
				return;
			}
			
			_playLoopCount = 0;

			if( soundClip != null ) {
				// Loops the animation about as many times as fit the clip. A 3.2 second clip over
				// a 1 second animation gives 3. A clip under half the animation's length gives 0,
				// so the animation plays once without looping.
				_playLoopCount = Mathf.RoundToInt( soundClip.length / _state.Data.SkeletonData.FindAnimation(animationName).duration );
				AudioSource.PlayClipAtPoint( soundClip, transform.position );
			}
			
			_skeletonAnim.loop = _playLoopCount > 0;
			_skeletonAnim.AnimationName = animationName;
		}

		private void animStartHandle( Spine.AnimationState state, int trackIndex ) {
			_animating = true;
		}

		private void animEndHandle( Spine.AnimationState state, int trackIndex ) {
			_animating = false;
		}

		private void animCompleteHandle( Spine.AnimationState state, int trackIndex, int loopCount ) {

			if( loopCount >= _playLoopCount ) {
				_skeletonAnim.loop = false;
				_skeletonAnim.AnimationName = null;
			}
		}
	}
}

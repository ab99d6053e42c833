/*
 * Base for views that display a progress value, which subclasses read through GetProgress every
 * frame.
 */
using UnityEngine;
using Project.Progresses;

namespace Project.Views
{
	public abstract class ProgressView : MonoBehaviour, IProgress
	{
		private float _progress = 0f;
		
		public virtual float GetProgress () {
			return _progress;
		}
		
		public virtual void SetProgress (float value) {
			_progress = value;
		}
		
	}
}

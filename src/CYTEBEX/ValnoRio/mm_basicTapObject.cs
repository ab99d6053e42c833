/*
 * Base class for tappable objects. While enabled it listens to the TapGesture on the same object,
 * and when a tap ends it calls the virtual tapAction, which plays tapSound through the rules'
 * audio source. Subclasses override tapAction and use triggerAnim.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace CYTEBEX.ValnoRio
{
	public class mm_basicTapObject : MonoBehaviour
	{
		TapGesture tapGesture;
        public AudioClip tapSound;

        protected virtual void Awake()
		{
			tapGesture = GetComponent<TapGesture>();
		}
	
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{
		}
		
		
		void OnEnable()
		{
			if (tapGesture) tapGesture.StateChanged += OnTap;
		}
		
		void OnDisable()
		{
			if (tapGesture) tapGesture.StateChanged -= OnTap;
		}
		
		void OnTap(object sender, GestureStateChangeEventArgs e)
		{
			// Only the Ended state counts, so one tap calls tapAction once.
			if (e.State == Gesture.GestureState.Ended)
			{
			    tapAction();
			    
			}
		    
		}

		public virtual void tapAction()
		{
		    
            if (tapSound!=null)
            mm_basicGameRules.inst.audio.PlayOneShot(tapSound);
		}

	    public void triggerAnim(string ftrigger)
        { 
            GetComponentInChildren<Animator>().SetTrigger(ftrigger);
        }
	}
}

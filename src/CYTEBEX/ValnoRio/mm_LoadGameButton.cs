/*
 * Button that, once tapped, plays its tap sound and animation and then loads the scene named in
 * nextScene.
 */
using UnityEngine;


namespace CYTEBEX.ValnoRio
{
    public class mm_LoadGameButton : mm_basicTapObject
    {
        private bool pressed;
        public string nextScene;
	    // Use this for initialization
	    void Start () {
            pressed = false;
	    }
	    
        public override void tapAction()
        {
            base.tapAction();
            pressed = true;
            triggerAnim("tap");
        }
        
        // Update is called once per frame
	    void Update ()
	    {
	        // The load waits until the next Update after the tap, and the component disables
	        // itself so the load is requested once.
	        if (pressed)
	        {
	            Application.LoadLevel(nextScene);
	            enabled = false;
	        }
	    }
    }
}

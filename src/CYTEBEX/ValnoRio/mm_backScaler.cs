/*
 * Each frame, scales the object up by how far its design aspect ratio differs from the screen's,
 * and exposes itself through the static inst.
 */
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_backScaler : MonoBehaviour
    {
        public static mm_backScaler inst;
        public float initialWidth;
        public float initialHeight;
        public float aspect;
        public float screenAspect;

        public float aspdel = 1;

        Vector3 initialScale;
	    // Use this for initialization
	    void Start ()
	    {
	       initialScale = transform.localScale;
	       inst = this;
	    }
	    
	    // Update is called once per frame
	    void Update () {
	        aspect = initialHeight /  initialWidth;
            screenAspect = (float) Screen.height /  Screen.width;
	        // The larger ratio is taken, so aspdel is at least 1. For example, a 768/1024 design
	        // (0.75) on a 1080/1920 screen (0.5625) scales by about 1.333.
	        if (aspect > screenAspect)
	        {
	            aspdel = aspect/screenAspect;
	        }
	        else
	        {
	            aspdel = screenAspect/aspect;
	        }
	        
            transform.localScale = initialScale * aspdel;
	    }
    }
}

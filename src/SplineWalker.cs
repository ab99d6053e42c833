/*
 * Each frame, moves this object along a spline, advancing progress by elapsed time divided by
 * duration. At the end of the spline, the mode decides whether it stops, wraps around or turns
 * back.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {

	public BezierSpline spline;
	public float duration;
	public bool lookForward;
	public SplineWalkerMode mode;
    public float progress;

	private bool goingForward = true;

    void Update()
    {       
        if (goingForward)
        {
            // With duration 4, each second of play adds 0.25 to progress.
            progress += Time.deltaTime / duration;
            if (progress > 1f)
            {
                if (mode == SplineWalkerMode.Once)
                {
                    progress = 1f;
                }
                else if (mode == SplineWalkerMode.Loop)
                {
                    // Loop keeps the overshoot: a progress of 1.1 becomes 0.1.
                    progress -= 1f;
                }
                else
                {
                    // Any other mode reflects the overshoot: 1.1 becomes 0.9 and the walker turns
                    // back.
                    progress = 2f - progress;
                    goingForward = false;
                }
            }
        }
        else
        {
            progress -= Time.deltaTime / duration;
            if (progress < 0f)
            {
                // Reflects at the start the same way: -0.1 becomes 0.1, moving forward again.
                progress = -progress;
                goingForward = true;
            }
        }

        Vector3 position = spline.GetPoint(progress);
        transform.localPosition = position;
        if (lookForward)
        {
            // Faces along the spline's direction at the current progress.
            transform.LookAt(position + spline.GetDirection(progress));
        }
    }
}

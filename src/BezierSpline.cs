using UnityEngine;

/// <summary>
/// Cubic curves joined end to end through local-space points (3 per curve, plus the first);
/// t from 0 to 1 runs over the whole spline.
/// </summary>
public class BezierSpline : MonoBehaviour
{
	public Vector3[] points;

	[SerializeField]
	private bool loop;

	public bool Loop
	{
		get { return loop; }
		set { loop = value; }
	}

	public int CurveCount
	{
		get { return (points.Length - 1) / 3; }
	}

	public Vector3 GetPoint(float t)
	{
		int i = CurveStart(ref t);
		return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
	}

	public Vector3 GetVelocity(float t)
	{
		int i = CurveStart(ref t);
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
	}

	public Vector3 GetDirection(float t)
	{
		return GetVelocity(t).normalized;
	}

	/// <summary>
	/// The index of the first point of the curve t falls on; t becomes the place on that curve.
	/// </summary>
	private int CurveStart(ref float t)
	{
		if (t >= 1f)
		{
			t = 1f;
			return points.Length - 4;
		}
		t = Mathf.Clamp01(t) * CurveCount;
		int curve = (int)t;
		t -= curve;
		return curve * 3;
	}
}

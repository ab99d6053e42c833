/*
 * Turns the four local control points in points into world-space positions, velocities and
 * directions on one cubic curve, using the object's transform.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    public Vector3[] points;

    public Vector3 GetDirection(float t)
    {
        return this.GetVelocity(t).normalized;
    }

    public Vector3 GetPoint(float t)
    {
        return base.transform.TransformPoint(Bezier.GetPoint(this.points[0], this.points[1], this.points[2], this.points[3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        // The derivative is a vector, so transforming it as a point and then subtracting the
        // object's position cancels translation and keeps rotation and scale.
        return (base.transform.TransformPoint(Bezier.GetFirstDerivative(this.points[0], this.points[1], this.points[2], this.points[3], t)) - base.transform.position);
    }

    public void Reset()
    {
        // Unity calls Reset when the component is added or reset, so the points start evenly
        // spaced along local x.
        this.points = new Vector3[] { new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f), new Vector3(4f, 0f, 0f) };
    }
}

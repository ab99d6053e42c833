/*
 * Holds two public endpoint positions, p0 and p1, for editing in the inspector.
 */
using UnityEngine;

public class Line : MonoBehaviour
{

	public Vector3 p0, p1;
}

// Stand-in for the common cubic Bezier helper: the curve from p0 to p3 shaped by p1 and p2.
using UnityEngine;

public class Bezier
{
	public Vector3 p0, p1, p2, p3;

	public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3) { p0 = v0; p1 = v1; p2 = v2; p3 = v3; }

	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}

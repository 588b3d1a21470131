/*
 * Slide path through the children of this object, taken in name order (GameObjectNameComparer).
 * Setup reads the nodes' positions; getPointAtTime(t) gives the point t seconds along a Catmull-Rom
 * curve through them that takes Duration seconds end to end. EndPointsMode decides the curve's
 * ends: AUTO mirrors the neighbour of each end node, AUTOCLOSED runs on from the last node back to
 * the first, EXPLICIT uses the first and last nodes only to shape the curve. WrapMode ONCE holds
 * the end point after Duration, LOOP starts over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public float Duration = 1;
    public eWrapMode WrapMode = eWrapMode.ONCE;
    public eEndPointsMode EndPointsMode = eEndPointsMode.AUTO;

    List<Vector3> points = new List<Vector3>();

    /// <summary>
    /// Reads the node positions again; autoClose closes the path whatever EndPointsMode says.
    /// </summary>
    public void Setup(bool autoClose)
    {
        if (autoClose)
        {
            EndPointsMode = eEndPointsMode.AUTOCLOSED;
        }
        ArrayList nodes = new ArrayList();
        foreach (Transform child in transform)
        {
            nodes.Add(child);
        }
        nodes.Sort(new GameObjectNameComparer());

        points.Clear();
        foreach (Transform node in nodes)
        {
            points.Add(node.position);
        }
        if (points.Count == 0)
        {
            return;
        }
        // Control points before the first and after the last node.
        int n = points.Count;
        if (EndPointsMode == eEndPointsMode.AUTOCLOSED)
        {
            points.Insert(0, points[n - 1]);
            points.Add(points[1]);
            points.Add(points[2 % (n + 1)]);
        }
        else if (EndPointsMode == eEndPointsMode.AUTO)
        {
            points.Insert(0, n > 1 ? 2 * points[0] - points[1] : points[0]);
            points.Add(n > 1 ? 2 * points[n] - points[n - 1] : points[n]);
        }
    }

    public Vector3 getPointAtTime(float t)
    {
        if (points.Count == 0)
        {
            return transform.position;
        }
        // points[0] and the last point only shape the curve, so it has Count - 3 segments.
        int segments = points.Count - 3;
        if (segments < 1)
        {
            return points[points.Count > 1 ? 1 : 0];
        }
        float u = Duration > 0 ? t / Duration : 1;
        u = WrapMode == eWrapMode.LOOP ? u - (float)System.Math.Floor(u) : Mathf.Clamp(u, 0, 1);
        u *= segments;
        int i = Mathf.Min((int)u, segments - 1);
        float s = u - i;
        Vector3 p0 = points[i], p1 = points[i + 1], p2 = points[i + 2], p3 = points[i + 3];
        return 0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * s * s + (3 * p1 - p0 - 3 * p2 + p3) * s * s * s);
    }
}

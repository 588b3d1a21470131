// Stand-in for Unity's Camera: draws nothing; keeps its settings and does the projection math between world, screen and viewport.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public Camera() { lock (all) all.Add(this); }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                lock (all) {
                    all.RemoveAll(c => c == null);
                    return all.Find(c => c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera"));
                }
            }
        }

        /// <summary>
        /// Unity's current is the camera now rendering, and null outside render callbacks; this
        /// stub gives main.
        /// </summary>
        public static Camera current { get { return main; } }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                // Camera space looks down -Z: the inverse of the camera's rotation and position, Z flipped.
                Quaternion inv = Quaternion.Inverse(transform.rotation);
                Vector3 r = inv * Vector3.right, u = inv * Vector3.up, f = inv * Vector3.forward, t = -(inv * transform.position);
                return new Matrix4x4 {
                    m00 = r.x, m01 = u.x, m02 = f.x, m03 = t.x,
                    m10 = r.y, m11 = u.y, m12 = f.y, m13 = t.y,
                    m20 = -r.z, m21 = -u.z, m22 = -f.z, m23 = -t.z, m33 = 1f
                };
            }
        }

        Rect Pixels { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        // Half the view's height at distance z in front of the camera.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect px = Pixels;
            float h = HalfHeight(p.z), w = h * px.width / px.height;
            return new Vector3(px.x + (p.x / w + 1f) * 0.5f * px.width, px.y + (p.y / h + 1f) * 0.5f * px.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect px = Pixels;
            float h = HalfHeight(position.z), w = h * px.width / px.height;
            Vector3 p = new Vector3(((position.x - px.x) / px.width * 2f - 1f) * w, ((position.y - px.y) / px.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect px = Pixels;
            return new Vector3((position.x - px.x) / px.width, (position.y - px.y) / px.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 d = orthographic ? transform.rotation * Vector3.forward : o - transform.position;
            return new Ray(o, d);
        }
    }
}

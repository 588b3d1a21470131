// Stand-in for Unity's physics: no physics engine; bodies and colliders keep the values set on them and queries find nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public bool isKinematic, useGravity = true;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        bool sleeping;

        public Vector3 position { get { return transform.position; } }
        /// <summary>
        /// The position is set at once here; Unity moves the body at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        /// <summary>
        /// Forces are ignored here; Unity applies them at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(float x, float y, float z) { }
        public void Sleep() { sleeping = true; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        // World bounds of the shape, ignoring rotation.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        protected Bounds Box(Vector3 center, Vector3 size)
        {
            Vector3 s = transform.lossyScale;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, s), Vector3.Scale(size, s));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return Box(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// Each axis takes its own scale here, which gives a box; Unity scales a sphere collider's
        /// radius by its largest scale axis.
        /// </summary>
        public override Bounds bounds { get { return Box(center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public override Bounds bounds
        {
            get { return Box(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); }
        }
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; }
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public float distance { get; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
    }

    public static class Physics
    {
        /// <summary>
        /// Every query here finds nothing, where Unity tests the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray, out hitInfo); }
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
        {
            return new RaycastHit[0];
        }
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layermask)
        {
            return new RaycastHit[0];
        }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
    }
}

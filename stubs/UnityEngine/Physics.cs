// Stand-in for Unity's engine (UnityEngine): bodies, box colliders, the ray cast against them, and an orthographic camera.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        internal Collider collider;
        internal float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>An axis-aligned box around the object's position (rotation is not applied).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }

    /// <summary>Holds a body's values; nothing is simulated (the game's own classes move things).</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>The force acts for one frame on a body of unit mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            velocity += force * EngineLoop.frameStep;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var go in EngineLoop.allObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var box in go.GetComponents<BoxCollider>())
                {
                    if (!hit(ray, box.bounds, out float d) || d > maxDistance || (found && d >= hitInfo.distance)) continue;
                    hitInfo = new RaycastHit { collider = box, distance = d };
                    found = true;
                }
            }
            return found;
        }

        /// <summary>The slab test: where the ray enters the box, if it does.</summary>
        static bool hit(Ray ray, Bounds b, out float distance)
        {
            float near = 0f, far = float.MaxValue;
            Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-7f)
                {
                    if (os[i] < los[i] || os[i] > his[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    /// <summary>An orthographic camera looking along +z from its position; Camera.main is the active one tagged MainCamera.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                var go = GameObject.FindWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        Vector3 viewSize { get { return new Vector3(orthographicSize * 2f * aspect, orthographicSize * 2f, 1f); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = position - transform.position;
            var s = viewSize;
            return new Vector3(p.x / s.x + 0.5f, p.y / s.y + 0.5f, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var v = new Vector3(position.x / Screen.width - 0.5f, position.y / Screen.height - 0.5f, 0f);
            return new Ray(transform.position + Vector3.Scale(v, viewSize), Vector3.forward);
        }
    }
}

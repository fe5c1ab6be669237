// Stand-in for the Unity engine: physics. No simulation; Physics2D queries test the active CircleCollider2Ds, a collider being on the layer named like its tag (else Default).
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public class Collider : Component { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BallCollider" };
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(layers, layerName);
    }

    public static class Physics2D
    {
        const int DefaultRaycastLayers = -5; // every layer but Ignore Raycast, as Unity's default

        // The collider on top (the last found) whose circle holds the point.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D hit = null;
            foreach (var (c, center, r) in Circles(DefaultRaycastLayers))
                if ((point - center).magnitude <= r) hit = c;
            return hit;
        }

        // The nearest circle the ray enters within distance.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = direction.magnitude, best = float.MaxValue;
            var result = new RaycastHit2D();
            if (len < 1e-6f) return result;
            Vector2 d = direction / len;
            foreach (var (c, center, r) in Circles(layerMask))
            {
                Vector2 oc = origin - center;
                float b = oc.x * d.x + oc.y * d.y, q = oc.x * oc.x + oc.y * oc.y - r * r;
                float disc = b * b - q;
                if (disc < 0f) continue;
                float t = q <= 0f ? 0f : -b - Mathf.Sqrt(disc);
                if (t < 0f || t > distance || t >= best) continue;
                best = t;
                result.collider = c;
            }
            return result;
        }

        static System.Collections.Generic.IEnumerable<(Collider2D, Vector2, float)> Circles(int layerMask)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(CircleCollider2D)))
            {
                var c = (CircleCollider2D)o;
                if (!c.enabled) continue;
                int layer = LayerMask.NameToLayer(c.gameObject.tag);
                if ((layerMask & (1 << (layer < 0 ? 0 : layer))) == 0) continue;
                float scale = 1f;
                // The world radius multiplies |localScale.x| up the parent chain, whereas Unity
                // scales a circle by the larger of |x| and |y| of the world scale, so a
                // non-uniform scale gives a different circle here.
                for (Transform t = c.transform; t != null; t = t.parent) scale *= Mathf.Abs(t.localScale.x);
                // The center is the transform position, with no collider offset added as Unity
                // does.
                yield return (c, c.transform.position, c.radius * scale);
            }
        }
    }
}

// Stand-in for the Unity engine: 2D bodies that fall and land on box colliders, trigger messages,
// and the ray the scripts cast.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 extents => Vector2.zero;

        internal Vector2 min => (Vector2)transform.position + offset - extents;
        internal Vector2 max => (Vector2)transform.position + offset + extents;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extents => size * 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The first active collider along the ray; one that holds the origin comes first.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = null;
            float nearest = float.MaxValue;
            foreach (var c in Engine.Live().OfType<Collider2D>())
            {
                float near = 0, far = float.MaxValue;
                foreach (var (o, d, lo, hi) in new[] { (origin.x, direction.x, c.min.x, c.max.x), (origin.y, direction.y, c.min.y, c.max.y) })
                {
                    if (d == 0)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    float a = (lo - o) / d, b = (hi - o) / d;
                    near = System.MathF.Max(near, System.MathF.Min(a, b));
                    far = System.MathF.Min(far, System.MathF.Max(a, b));
                }
                if (near <= far && near < nearest)
                {
                    hit = c;
                    nearest = near;
                }
            }
            return new RaycastHit2D { collider = hit };
        }

        /// <summary>
        /// One fixed step: bodies fall with gravity and move by their velocity, stopping on top of a
        /// solid collider they come down onto; then trigger enter, stay and exit for each pair of a
        /// body's collider and another collider where either is a trigger.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = Engine.Live().OfType<Collider2D>().ToList();
            foreach (var body in Engine.Live().OfType<Rigidbody2D>())
            {
                body.velocity += gravity * dt;
                var box = body.gameObject.GetComponents<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                float bottom = box == null ? 0 : box.offset.y - box.extents.y;
                float half = box == null ? 0 : box.extents.x;
                Vector2 from = body.transform.position, to = from + body.velocity * dt;
                foreach (var c in colliders)
                {
                    if (c.isTrigger || c.gameObject == body.gameObject || body.velocity.y >= 0) continue;
                    var x = to.x + (box?.offset.x ?? 0);
                    // A small allowance keeps a body that rests on the top from slipping through by rounding.
                    if (from.y + bottom >= c.max.y - 0.01f && to.y + bottom < c.max.y && x + half > c.min.x && x - half < c.max.x)
                    {
                        to.y = c.max.y - bottom;
                        body.velocity = Vector2.zero;
                    }
                }
                body.transform.position = new Vector3(to.x, to.y, body.transform.position.z);
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var b in colliders)
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                        now.Add((a, b));
            foreach (var pair in now) Tell(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p))) Tell(pair, "OnTriggerExit2D");
            contacts = now;
        }

        /// <summary>Sends the message to the components of both objects, each told of the other collider.</summary>
        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (self.gameObject.activeInHierarchy)
                    foreach (var c in self.gameObject.components.ToList()) Engine.Send(c, message, other);
        }

        internal static void Reset() => contacts.Clear();
    }
}

// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies fall and move by
// velocity, land on solid colliders, are pushed out of their sides and undersides, and overlapping
// colliders get trigger or collision messages. Colliders are axis-aligned boxes or circles; there
// is no rotation or joint, bodies do not push each other, and friction only slows a body resting
// on a solid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal Vector2? moveTo;
        /// <summary>As ForceMode2D.Force: applied over the next physics step.</summary>
        public void AddForce(Vector2 f) => force += f;
        public void AddForce(Vector3 f) => force += (Vector2)f;
        public void MovePosition(Vector2 p) => moveTo = p;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }
        /// <summary>Half extents of the world box.</summary>
        internal virtual Vector2 Extents => Vector2.zero;
        internal virtual float Radius => -1;
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        internal const float skin = 0.01f;
        /// <summary>Touching counts (within a skin of 0.01), so a body resting on a solid is in contact with it.</summary>
        internal bool Overlaps(Collider2D o)
        {
            if (Radius >= 0 && o.Radius >= 0) return (Center - o.Center).magnitude < Radius + o.Radius + skin;
            if (Radius >= 0) return o.Overlaps(this);
            Vector2 c = Center, e = Extents, oc = o.Center;
            if (o.Radius >= 0)
            {
                float dx = Math.Max(Math.Abs(oc.x - c.x) - e.x, 0), dy = Math.Max(Math.Abs(oc.y - c.y) - e.y, 0);
                return dx * dx + dy * dy < (o.Radius + skin) * (o.Radius + skin);
            }
            Vector2 oe = o.Extents;
            return Math.Abs(c.x - oc.x) < e.x + oe.x + skin && Math.Abs(c.y - oc.y) < e.y + oe.y + skin;
        }
        internal bool OverlapsBox(Vector2 center, Vector2 half) =>
            Radius >= 0
                ? Math.Pow(Math.Max(Math.Abs(Center.x - center.x) - half.x, 0), 2) + Math.Pow(Math.Max(Math.Abs(Center.y - center.y) - half.y, 0), 2) < Radius * Radius
                : Math.Abs(Center.x - center.x) < Extents.x + half.x && Math.Abs(Center.y - center.y) < Extents.y + half.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
    }
    public class CapsuleCollider2D : BoxCollider2D { }
    public class PolygonCollider2D : BoxCollider2D { }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        internal static void Reset() { ignored.Clear(); contacts.Clear(); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        public static bool GetIgnoreLayerCollision(int a, int b) => ignored.Contains((a, b));

        static List<Collider2D> Colliders() =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapsBox(point, size / 2));

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (c.Radius >= 0
                ? (c.Center - point).magnitude < c.Radius + radius
                : Math.Pow(Math.Max(Math.Abs(point.x - c.Center.x) - c.Extents.x, 0), 2) + Math.Pow(Math.Max(Math.Abs(point.y - c.Center.y) - c.Extents.y, 0), 2) < radius * radius)).ToArray();

        /// <summary>One fixed step: move bodies, land them on solid colliders or push them out of their
        /// sides, then send contact messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            Dictionary<Collider2D, Rigidbody2D> body = all.ToDictionary(c => c, c => c.Body);
            // Colliders without a body are solid, and so is a body's collider on the Ground layer.
            int ground = LayerMask.NameToLayer("Ground");
            var solids = all.Where(c => !c.isTrigger && (body[c] == null || c.gameObject.layer == ground)).ToList();
            foreach (Rigidbody2D rb in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                Transform t = rb.transform;
                if (rb.moveTo.HasValue)
                {
                    t.position = new Vector3(rb.moveTo.Value.x, rb.moveTo.Value.y, t.position.z);
                    rb.moveTo = null;
                    continue;
                }
                rb.velocity += gravity * rb.gravityScale * dt + rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                t.position += (Vector3)(rb.velocity * dt);
                foreach (Collider2D own in rb.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                    foreach (Collider2D s in solids)
                    {
                        if (body[s] == rb || ignored.Contains((rb.gameObject.layer, s.gameObject.layer)) || s.Radius >= 0 || !own.Overlaps(s)) continue;
                        Vector2 half = own.Radius >= 0 ? new Vector2(own.Radius, own.Radius) : own.Extents;
                        Vector2 d = own.Center - s.Center;
                        float px = half.x + s.Extents.x - Math.Abs(d.x), py = half.y + s.Extents.y - Math.Abs(d.y);
                        float top = s.Center.y + s.Extents.y, bottom = own.Center.y - half.y;
                        // A falling body over the solid (by more than the skin) whose feet were above the top
                        // before this step (or that turned solid within one step's fall of it) lands on it.
                        if (px > Collider2D.skin && rb.velocity.y <= 0 && bottom - 2 * rb.velocity.y * dt >= top - 0.05f)
                        {
                            t.position += new Vector3(0, top - bottom, 0);
                            // A body resting on a solid slows down as under the default friction of 0.4.
                            float slow = Math.Min(Math.Abs(rb.velocity.x), 0.4f * Math.Abs(gravity.y) * dt);
                            rb.velocity = new Vector2(rb.velocity.x - Math.Sign(rb.velocity.x) * slow, 0);
                            continue;
                        }
                        // Otherwise it is pushed out along the shallower axis and stops moving into the solid.
                        if (px <= 0.001f || py <= 0.001f) continue;
                        if (px < py)
                        {
                            t.position += new Vector3(Math.Sign(d.x) * px, 0, 0);
                            if (rb.velocity.x * d.x < 0) rb.velocity = new Vector2(0, rb.velocity.y);
                        }
                        else
                        {
                            t.position += new Vector3(0, Math.Sign(d.y) * py, 0);
                            if (rb.velocity.y * d.y < 0) rb.velocity = new Vector2(rb.velocity.x, 0);
                        }
                    }
            }

            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = body[a], rbb = body[b];
                    if (ra == null && rbb == null || ra == rbb) continue;
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !a.Overlaps(b)) continue;
                    now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            foreach (var (a, b, trigger) in now)
            {
                bool enter = !contacts.Contains((a, b, trigger));
                if (trigger)
                {
                    string m = enter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    Engine.Send(a.gameObject, m, b);
                    Engine.Send(b.gameObject, m, a);
                }
                else
                {
                    string m = enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    Engine.Send(a.gameObject, m, new Collision2D { gameObject = b.gameObject, collider = b });
                    Engine.Send(b.gameObject, m, new Collision2D { gameObject = a.gameObject, collider = a });
                }
            }
            contacts = now;
        }
    }
}

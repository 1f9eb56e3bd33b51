// STAND-IN for Unity's 2D physics: bodies move by velocity, solid colliders of moving bodies do not
// enter solid colliders without a body, trigger contacts send OnTriggerEnter2D/Exit2D to both objects,
// and BoxCast sweeps a box. Axis-aligned boxes only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity acts here, so a body moves only by its velocity. A Unity Rigidbody2D with
        /// default settings also falls under gravity.
        /// </summary>
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 Size { get; }
        /// <summary>
        /// The bounds sit on the transform's position and ignore collider offset, rotation and
        /// scale, all of which Unity's collider bounds take into account.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Size);

        public bool OverlapPoint(Vector2 point) => bounds.Contains(new Vector3(point.x, point.y, transform.position.z));

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// A circle collides as its bounding square here, not as a round shape as in Unity.
        /// </summary>
        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool HasBody(Collider2D c) => c.GetComponentInParent<Rigidbody2D>() != null;

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var bodied = colliders.Where(HasBody).ToHashSet();
            var walls = colliders.Where(c => !c.isTrigger && !bodied.Contains(c)).ToList();
            foreach (var body in Engine.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                var move = (Vector3)(body.velocity * dt);
                var solids = colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToList();
                var from = body.transform.position;
                var inside = walls.Where(w => solids.Any(s => s.Overlaps(w))).ToList();
                // Blocked whole, it slides along one axis, or stays.
                foreach (var tryMove in new[] { move, new Vector3(move.x, 0), new Vector3(0, move.y), Vector3.zero })
                {
                    body.transform.position = from + tryMove;
                    if (!walls.Any(w => !inside.Contains(w) && solids.Any(s => s.Overlaps(w)))) break;
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (bodied.Contains(a) || bodied.Contains(b)) && a.Overlaps(b))
                        now.Add((a, b));
                }
            var ended = contacts.Where(p => !now.Contains(p)).ToList();
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Tell(a, b, "OnTriggerEnter2D");
                Tell(b, a, "OnTriggerEnter2D");
            }
            // A collider that was deactivated or destroyed ends its contacts too.
            foreach (var (a, b) in ended)
            {
                Tell(a, b, "OnTriggerExit2D");
                Tell(b, a, "OnTriggerExit2D");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider2D to, Collider2D other, string message)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.isActiveAndEnabled).ToList())
                Engine.Send(b, message, other);
        }

        /// <summary>The nearest collider of the mask that the box meets along the sweep.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle argument is ignored, so the box never turns. A miss leaves distance at
            // float.MaxValue, while Unity's empty hit has distance 0.
            var dir = ((Vector3)direction).normalized;
            var hit = new RaycastHit2D { distance = float.MaxValue };
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // The box sweeps like a point against the collider grown by half the box.
                Bounds b = c.bounds;
                float[] o = { origin.x, origin.y }, d = { dir.x, dir.y };
                float[] lo = { b.min.x - size.x / 2, b.min.y - size.y / 2 }, hi = { b.max.x + size.x / 2, b.max.y + size.y / 2 };
                float enter = 0, exit = distance;
                for (int axis = 0; axis < 2 && enter <= exit; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-6f)
                    {
                        if (o[axis] < lo[axis] || o[axis] > hi[axis]) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < hit.distance) hit = new RaycastHit2D { collider = c, distance = enter };
            }
            return hit;
        }
    }
}

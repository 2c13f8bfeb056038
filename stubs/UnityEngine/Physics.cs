// Stand-in for the Unity engine (UnityEngine): box colliders, falling bodies, a ray that hits boxes,
// and collision messages between overlapping boxes. Not Unity: boxes never turn or scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3 velocity;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
        /// <summary>Where the ray met the face it entered, 0 to 1 on each of that face's axes.</summary>
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Boxes() => Engine.components.OfType<BoxCollider>().Where(Engine.Live).ToList();

        /// <summary>The nearest box that the ray enters within the distance; a box the ray starts in is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (var box in Boxes())
            {
                Vector3 min = box.Min, max = box.Max;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int face = -1;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], d = direction[axis];
                    if (d == 0)
                    {
                        if (o < min[axis] || o > max[axis]) far = -1;
                        continue;
                    }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) { near = t1; face = axis; }
                    far = Math.Min(far, t2);
                }
                if (face < 0 || near > far || near < 0 || near > maxDistance || (found && near >= hitInfo.distance)) continue;
                var point = origin + direction * near;
                int u = face == 0 ? 2 : 0, v = face == 1 ? 2 : 1;
                found = true;
                // textureCoord here is the spot on the box face; Unity gives Vector2.zero for any
                // collider that is not a MeshCollider.
                hitInfo = new RaycastHit
                {
                    transform = box.transform, distance = near,
                    textureCoord = new Vector2((point[u] - min[u]) / (max[u] - min[u]), (point[v] - min[v]) / (max[v] - min[v])),
                };
            }
            return found;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            for (int axis = 0; axis < 3; axis++)
                if (amax[axis] < bmin[axis] || bmax[axis] < amin[axis]) return false;
            return true;
        }

        /// <summary>Bodies that are not kinematic fall; boxes that start or stop overlapping tell their scripts.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Engine.components.OfType<Rigidbody>().Where(r => !r.isKinematic && Engine.Live(r)).ToList())
            {
                // Gravity is fixed here at 9.81 downward; Unity reads Physics.gravity, which
                // scripts can change. Bodies also pass through boxes here, while Unity stops them.
                body.velocity.y -= 9.81f * dt;
                body.transform.position += body.velocity * dt;
            }
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Tell(pair, "OnCollisionEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2)).ToList())
                Tell(pair, "OnCollisionExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>
        /// Unity sends collision messages only when a non-kinematic Rigidbody is involved and fills
        /// Collision with contacts; here any two overlapping boxes tell every script, with an empty
        /// Collision.
        /// </summary>
        static void Tell((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var s in pair.a.gameObject.components.Concat(pair.b.gameObject.components).OfType<MonoBehaviour>().ToList())
                Engine.Send(s, message, new Collision());
        }
    }
}

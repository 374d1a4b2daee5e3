// Stand-in for the engine (not the engine): bodies and colliders hold what is set on them; nothing
// is simulated. Contacts are found in Engine.Frame, rays here.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public Vector3 centerOfMass;
    }

    // A box around its object's position, of the size the host sets.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    // Kept out of contacts and rays: the wheel's values are what the scripts and the host set.
    public class WheelCollider : Component
    {
        public float motorTorque, brakeTorque, steerAngle;
        public float rpm, radius = 0.5f, suspensionDistance = 0.1f;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        internal Collision(Collider other) { gameObject = other.gameObject; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The nearest box the ray enters within distance; one it starts inside is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Engine.objects.SelectMany(o => o.components.OfType<Collider>()).ToArray())
            {
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float enter = 0, exit = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
                float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(v[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= distance && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { point = origin + d * enter };
                }
            }
            return best != float.MaxValue;
        }
    }
}

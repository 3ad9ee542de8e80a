// Stand-in for Unity's physics types (UnityEngine). Physics is not simulated: colliders, wheels and
// bodies hold their values, the host sets what the engine would compute (wheel rpm) and delivers
// the trigger and collision messages, and Raycast tests rays against enabled BoxColliders.
// Not Unity: only what the game and its host call.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box from the position, center, size and scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
    }

    public struct WheelHit { }

    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation;
        public Vector3 centerOfMass, velocity;
        public float mass = 1;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest enabled BoxCollider of an active object that the ray enters within
        /// maxDistance; as in Unity, a box the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (GameObject g in PlayerLoop.objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled) continue;
                    Vector3 scale = box.transform.lossyScale;
                    Vector3 mid = box.transform.position + Vector3.Scale(scale, box.center);
                    Vector3 half = Vector3.Scale(scale, box.size) / 2;
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float o = Axis(origin, i), dir = Axis(d, i), lo = Axis(mid, i) - MathF.Abs(Axis(half, i)), hi = Axis(mid, i) + MathF.Abs(Axis(half, i));
                        if (MathF.Abs(dir) < 1e-9f)
                        {
                            if (o < lo || o > hi) far = float.NegativeInfinity;
                            continue;
                        }
                        float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                        near = MathF.Max(near, MathF.Min(t1, t2));
                        far = MathF.Min(far, MathF.Max(t1, t2));
                    }
                    float best = hitInfo.collider == null ? maxDistance : hitInfo.distance;
                    if (near <= far && near >= 0 && near <= best)
                        hitInfo = new RaycastHit { collider = box, point = origin + d * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }
}

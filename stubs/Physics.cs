// Stand-in for Unity (UnityEngine): colliders, the character controller and the ray and overlap
// queries that the game's scripts call. Written here from those calls; it is not Unity's code and
// no physics engine: every collider is taken as a sphere round its centre, and nothing collides.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal virtual float Radius => 0.5f;
        internal Vector3 WorldCenter => transform.position + transform.rotation * center;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float Radius => Math.Max(size.x, Math.Max(size.y, size.z)) / 2;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
        public Vector3 velocity { get; private set; }

        // Moves the transform without colliding and keeps the velocity of the move.
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !c.gameObject.dying).ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // The nearest collider on the mask's layers within maxDistance; one that the ray starts
        // inside is skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 toCenter = c.WorldCenter - origin;
                float r2 = c.Radius * c.Radius, along = Vector3.Dot(toCenter, direction);
                float miss2 = toCenter.sqrMagnitude - along * along;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || toCenter.sqrMagnitude <= r2 || along < 0 || miss2 > r2)
                    continue;
                float distance = along - MathF.Sqrt(r2 - miss2);
                if (distance <= maxDistance && (hitInfo.collider is null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = c };
            }
            return hitInfo.collider is not null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.WorldCenter, position) <= radius + c.Radius).ToArray();
    }
}

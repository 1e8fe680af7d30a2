// Stand-in for Unity's physics: rigidbodies move by their velocity each frame (no gravity and no
// collision detection; the host reports contacts), and a raycast against colliders as boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic, detectCollisions = true;
        public Vector3 velocity;

        // Mass 1; a force acts over one of Unity's default fixed steps of 0.02 s.
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += transform.rotation * force * (mode == ForceMode.Impulse ? 1 : 0.02f);
        public void Sleep() => velocity = Vector3.zero;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider otherCollider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        // The nearest enabled collider of an active object on a layer in the mask, each collider an
        // axis-aligned box at its transform (a BoxCollider's center and size, others a unit box).
        // A box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            N.Vector3 o = origin.Num(), d = direction.normalized.Num();
            foreach (Collider c in StandIn.scene.Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0).SelectMany(go => go.GetComponents<Collider>())) {
                BoxCollider box = c as BoxCollider;
                N.Vector3 center = (c.transform.position + (box ? box.center : Vector3.zero)).Num(), half = (box ? box.size : Vector3.one).Num() / 2;
                N.Vector3 t1 = (center - half - o) / d, t2 = (center + half - o) / d, near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
                float enter = Math.Max(near.X, Math.Max(near.Y, near.Z)), exit = Math.Min(far.X, Math.Min(far.Y, far.Z));
                if (c.enabled && enter >= 0 && enter <= exit && enter <= maxDistance && (!hitInfo.collider || enter < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, point = origin + direction.normalized * enter, distance = enter };
            }
            return hitInfo.collider;
        }
    }
}

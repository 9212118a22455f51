// Stand-in for Unity's physics and navigation (Rigidbody, colliders, Physics, NavMesh and its agents): the
// members keep their values; nothing is simulated, so casts and samples hit nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        // Built-in layers keep their numbers; every other name gets the next free user layer (8 up) once.
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layers.TryGetValue(layerName, out layer))
            {
                return layer;
            }
            if (layers.Count - 5 >= 24)
            {
                return -1;
            }
            layer = 8 + layers.Count - 5;
            layers[layerName] = layer;
            return layer;
        }
    }

    public class Rigidbody : Component
    {
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float sleepVelocity { get; set; }

        // Moves the body straight to the position (no collision is simulated).
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        // No body is simulated, so there is nothing to put to sleep or wake.
        public void Sleep()
        {
        }

        public void WakeUp()
        {
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public float bounciness { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class CharacterController : Collider
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }
    }

    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance,
        LowQualityObstacleAvoidance,
        MedQualityObstacleAvoidance,
        GoodQualityObstacleAvoidance,
        HighQualityObstacleAvoidance
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            return false;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public int areaMask { get; set; } = -1;
        public int avoidancePriority { get; set; } = 50;
        public bool autoRepath { get; set; } = true;

        // There is no nav mesh, so no path is ever pending: nothing remains to walk.
        public float remainingDistance
        {
            get { return 0f; }
        }

        // Without a nav mesh no path can be found.
        public bool SetDestination(Vector3 target)
        {
            return false;
        }

        public void Stop()
        {
        }

        public void Resume()
        {
        }

        public void Move(Vector3 offset)
        {
            transform.position = transform.position + offset;
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
    }
}

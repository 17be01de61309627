// Part of a plain stand-in for the Unity engine (see README): components as plain state that the
// host can read back. Nothing is rendered, played, animated or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is made, and isPlaying stays true until Pause or Stop. In Unity it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        [NonSerialized] public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>Every trigger set so far.</summary>
        [NonSerialized] public readonly HashSet<string> triggers = new HashSet<string>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        /// <summary>
        /// Triggers are never cleared in this stub; Unity resets a trigger when a transition uses
        /// it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class LineRenderer : Behaviour
    {
        [NonSerialized] public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Light : Behaviour { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 angularVelocity;
        /// <summary>The sum of the forces added; nothing moves by it.</summary>
        public Vector3 force;
        /// <summary>
        /// This stub moves the transform at once; Unity applies MovePosition in the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
        public void AddForce(Vector3 f) => force += f;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public void SetDestination(Vector3 target) => destination = target;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 HalfSize => Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 HalfSize => size / 2f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2f, radius), radius);
    }

    /// <summary>A contact, delivered by the host with SendMessage("OnCollisionEnter", collision).</summary>
    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on an active object of a masked layer whose plain box the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var direction = ray.direction.normalized;
            foreach (var go in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0))
                foreach (var collider in go.components.OfType<Collider>())
                {
                    Vector3 center = collider.Center, size = collider.HalfSize;
                    float near = 0f, far = hitInfo.collider is null ? maxDistance : (hitInfo.point - ray.origin).magnitude;
                    for (int i = 0; i < 3 && near <= far; i++)
                    {
                        float offset = ray.origin[i] - center[i], half = size[i], d = direction[i];
                        if (Math.Abs(d) < 1e-6f)
                        {
                            if (Math.Abs(offset) > half)
                                near = float.MaxValue;
                            continue;
                        }
                        float t1 = (-half - offset) / d, t2 = (half - offset) / d;
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    if (near <= far)
                        hitInfo = new RaycastHit { point = ray.origin + direction * near, collider = collider };
                }
            return hitInfo.collider is object;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>Each layer name gets its own layer, from 8 up.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out var layer))
                layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    /// <summary>A plain top-down camera: screen x and y stand for world x and z.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), -Vector3.up);
    }
}

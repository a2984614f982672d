// Stand-in for the engine's animation, particle, audio and physics classes. No clip is sampled and no
// sound is played: the Animator remembers the state last played, AudioSource what it was told to play,
// and Physics.Raycast tests rays against the boxes of BoxCollider components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        private string stateName;

        public float speed { get; set; } = 1;

        public void Play(string stateName)
        {
            this.stateName = stateName;
        }

        /// <summary>
        /// Here layer and normalizedTime are ignored and only the state name is kept; in Unity they
        /// pick the layer and the point in the state to start from.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.stateName = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }

        /// <summary>Parameters drive the engine's state machine, which is not rebuilt.</summary>
        public void SetInteger(string name, int value)
        {
        }

        /// <summary>
        /// An empty body here, where the engine's Animator.Update steps the animator on by
        /// deltaTime.
        /// </summary>
        public void Update(float deltaTime)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public bool IsName(string name)
        {
            // An exact match on the stored name only, where Unity's IsName also accepts the
            // layer-qualified full path of the state.
            return stateName == name;
        }
    }

    public sealed class RuntimeAnimatorController : Object
    {
    }

    public sealed class AnimationClip : Object
    {
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    public sealed class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        /// <summary>Linear between keys, held flat beyond the first and the last.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (var i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    var b = keys[i];
                    // Straight lines between keys, where Unity interpolates with the keys'
                    // tangents, so its curves bend where this one does not.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class ParticleSystem : Component
    {
        private float duration = 5;
        private float startDelay;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get { return system.duration; } set { system.duration = value; } }
            public float startDelayMultiplier { get { return system.startDelay; } set { system.startDelay = value; } }
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never returns to false here, whereas Unity sets it false once the clip has
            // finished playing.
            isPlaying = clip != null;
        }
    }

    public class Collider : Component
    {
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        /// <summary>The nearest box of a BoxCollider on an active object on a layer in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var best = maxDistance;
            var hit = false;
            foreach (var go in EngineHost.Objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
            {
                foreach (var box in go.GetComponents<BoxCollider>())
                {
                    float distance;
                    if (HitBox(ray, box, out distance) && distance <= best)
                    {
                        best = distance;
                        hit = true;
                        hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = box };
                    }
                }
            }
            return hit;
        }

        // Slab test in the box's own space; the parameter stays in world units along the ray.
        private static bool HitBox(Ray ray, BoxCollider box, out float distance)
        {
            var t = box.transform;
            var scale = t.lossyScale;
            var inverse = Quaternion.Inverse(t.rotation);
            var o = inverse * (ray.origin - t.position);
            var d = inverse * ray.direction;
            float[] origin = { o.x / scale.x, o.y / scale.y, o.z / scale.z };
            float[] dir = { d.x / scale.x, d.y / scale.y, d.z / scale.z };
            float[] min = { box.center.x - box.size.x / 2, box.center.y - box.size.y / 2, box.center.z - box.size.z / 2 };
            float[] max = { box.center.x + box.size.x / 2, box.center.y + box.size.y / 2, box.center.z + box.size.z / 2 };
            float near = 0, far = float.PositiveInfinity;
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                var t1 = (min[i] - origin[i]) / dir[i];
                var t2 = (max[i] - origin[i]) / dir[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0 here, whereas Unity's raycast
            // does not report colliders that contain the ray's origin.
            distance = near;
            return near <= far;
        }
    }
}

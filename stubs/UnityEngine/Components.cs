// Stand-in for the Unity engine, not Unity: the vectors, components and assets that this game's
// scripts use, holding only the members they call. Audio is a device: a source plays its clip until
// stopped, with no sound card behind it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y);

        // A vector too short to have a direction normalizes to zero.
        public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Collider2D : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> values = new();

        public void SetFloat(string name, float value) => values[name] = value;

        public float GetFloat(string name) => values.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

// Two of the scripts name these namespaces and call nothing in them; a namespace needs a type to
// be seen from another assembly.
namespace Unity.VisualScripting { internal class Placeholder { } }

namespace UnityEngine.UIElements { internal class Placeholder { } }

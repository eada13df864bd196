// Stand-in for the Unity engine: the built-in components, assets as named blank placeholders,
// input, logging, attributes, events and the UI slider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    /// <summary>
    /// A box of size, centred on its object's position plus offset.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// Does not move the body into an enabled solid collider.
        /// </summary>
        public void MovePosition(Vector2 target)
        {
            var from = position;
            position = target;
            if (Engine.Blocked(gameObject))
            {
                position = from;
            }
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        private float level = 1;
        public AudioClip clip;
        public float pitch = 1;
        public float time;

        /// <summary>
        /// Every clip started by Play or PlayOneShot, in order, for the host and the tests.
        /// </summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0, 1);
        }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
            played.Add(clip);
        }

        public void Stop()
        {
            time = 0;
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
        }

        internal void Advance(float seconds)
        {
            if (isPlaying && (time += seconds) >= clip.length)
            {
                Stop();
            }
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// The state Play was given last.
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
        }

        public void SetFloat(string id, float value)
        {
            floats[id] = value;
        }

        public float GetFloat(string id)
        {
            return floats.TryGetValue(id, out var value) ? value : 0;
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// Orthographic: screen pixels map through the camera's position, orthographicSize and pixel
    /// size.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 11.25f;
        public int pixelWidth = 320;
        public int pixelHeight = 180;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unit = 2 * orthographicSize / pixelHeight;
            var at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unit, at.y + (position.y - pixelHeight / 2f) * unit, at.z + position.z);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Nothing of this namespace is used; it exists for a using line of src/.
    /// </summary>
    internal static class Named
    {
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// Nothing of this namespace is used; it exists for a using line of src/.
    /// </summary>
    internal static class Named
    {
    }
}

// Stand-in for the Unity engine's built-in components: plain values, no rendering, sound output,
// animation playback or collision detection. The Rigidbody2D moves by its forces (mass 1, no
// gravity); the Animator sends its clip events to its object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera on the first active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            // Unity's Camera.main gives the first enabled camera tagged MainCamera. Here it takes
            // the first tagged object found and gives null when that object has no Camera.
            get
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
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

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        public Bounds bounds;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float time;
        public float startWidth;
        public float endWidth;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        private float _volume = 1;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp(value, 0, 1); }
        }

        public void Play()
        {
            // isPlaying stays true until Stop is called; in Unity it turns false by itself when a
            // non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize;
        public Color startColor;
        public float emissionRate;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public enum ForceMode2D
    {
        Force
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        private Vector2 force;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // The mode is ignored, and each force counts for exactly one integration step before
            // it is cleared.
            this.force += force;
        }

        internal void Integrate(float deltaTime)
        {
            velocity += force * deltaTime;
            force = new Vector2(0, 0);
            position += velocity * deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private List<(float time, string method)> events = new List<(float, string)>();
        private float since;
        private int next;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // A trigger stays set until it is set to false again; Unity resets a trigger once a
            // transition uses it.
            parameters[name] = true;
        }

        /// <summary>
        /// A clip event: the method is sent to this object that long after it becomes active.
        /// </summary>
        public void AddEvent(float time, string method)
        {
            events.Add((time, method));
            events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        internal void Restart()
        {
            since = Time.time;
            next = 0;
        }

        internal void SendEvents()
        {
            while (next < events.Count && Time.time - since >= events[next].time - Engine.Tolerance && gameObject.activeInHierarchy)
            {
                gameObject.SendMessage(events[next++].method);
            }
        }

        internal override Object Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.events = new List<(float, string)>(events);
            return copy;
        }
    }
}

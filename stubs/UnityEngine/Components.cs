// Stand-in for the Unity engine's built-in components: sound, physics bodies and colliders, cameras, renderers, particles, animation, UI and navigation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true for good, while Unity's turns false once the clip ends or stops.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // An orthographic camera: the screen spans 2 x orthographicSize world units high.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unit = 2f * orthographicSize / Screen.height;
            var local = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : new Vector2(0, 0);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        string clip;
        public void Play(string animation) => clip = animation;
        /// <summary>
        /// True for that name from Play onwards, while Unity reports false once a clip finishes.
        /// </summary>
        public bool IsPlaying(string name) => clip == name;
    }
}

namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true; Unity returns false when the path request can't be made.
            return true;
        }

        // No navigation mesh: the agent walks straight toward its destination.
        void Update()
        {
            if (destination is Vector3 d)
            {
                var way = d - transform.position;
                var step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? d : transform.position + way.normalized * step;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

// Stand-in for the Unity engine: the built-in components the scripts use, as plain state (no
// renderer, no audio output).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => Engine.MainCamera();
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>No animation runs here, so nothing keeps the parameter.</summary>
        public void SetBool(string name, bool value) { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying turns true on Play here even with no clip set, and stays true until Stop; in
        /// Unity it also turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
        internal readonly Vector2 size;
        /// <summary>
        /// Unity has no public Sprite constructor and builds sprites with Sprite.Create; here a
        /// name and a size in world units (1 × 1 by default) make one.
        /// </summary>
        public Sprite(string name, float width = 1f, float height = 1f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                // The box is centred on the world position and sized by sprite size times local
                // scale, so a 2 × 1 sprite at scale (-3, 1) gives 6 × 1. Rotation, parent scale
                // and the sprite's pivot are not applied, unlike Unity's world-space bounds.
                return new Bounds { center = transform.position, size = new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y)) };
            }
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        /// <summary>Nothing is drawn here, so nothing keeps the offset.</summary>
        public void SetTextureOffset(string name, Vector2 value) { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>The unscaled box taken for the trigger check, around the object's position.</summary>
        internal virtual void Extent(out Vector2 center, out Vector2 size)
        {
            center = Vector2.zero;
            size = Vector2.one;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override void Extent(out Vector2 center, out Vector2 size)
        {
            center = Vector2.zero;
            // A circle is given as its bounding square, side 2 × radius, so the default radius 0.5
            // gives 1 × 1; Unity tests the round shape.
            size = new Vector2(radius * 2f, radius * 2f);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override void Extent(out Vector2 center, out Vector2 size)
        {
            center = Vector2.zero;
            size = this.size;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override void Extent(out Vector2 center, out Vector2 size)
        {
            Vector2 min = points[0], max = points[0];
            foreach (Vector2 p in points)
            {
                min = new Vector2(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y));
                max = new Vector2(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y));
            }
            center = (min + max) * 0.5f;
            size = max - min;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer exposing named parameters; SetFloat on a name it lacks returns false.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>
        /// Unity makes mixers only as assets. Here the exposed parameter names are passed in, and
        /// each starts at 0.
        /// </summary>
        public AudioMixer(string name, params string[] exposedParameters)
        {
            this.name = name;
            foreach (string p in exposedParameters) exposed[p] = 0f;
        }

        public IEnumerable<KeyValuePair<string, float>> Parameters => exposed;

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>A widget value; a change made to it calls what the scene wired to onValueChanged.</summary>
    public class Selectable<T> : Behaviour
    {
        T current;
        public readonly UnityEvent<T> onValueChanged = new UnityEvent<T>();

        protected T Value
        {
            get => current;
            set
            {
                if (Equals(current, value)) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable<int>
    {
        public int value { get => Value; set => Value = value; }
    }

    public class Slider : Selectable<float>
    {
        /// <summary>
        /// Unity keeps a slider's value within minValue and maxValue (0 to 1 by default); this stub
        /// keeps any value it is given.
        /// </summary>
        public float value { get => Value; set => Value = value; }
    }

    public class Toggle : Selectable<bool>
    {
        public bool isOn { get => Value; set => Value = value; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<System.Action<T0>> listeners = new List<System.Action<T0>>();
        public void AddListener(System.Action<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (System.Action<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the end of the frame: the current frame's scripts run on.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
        internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}

// Stand-in for Unity's engine components (Camera, renderers, Light, Animator, AudioSource), the audio mixer and the
// SceneManagement namespace. Nothing is drawn, played or animated: each component holds the values the scripts set and
// read. Camera does the orthographic screen-to-world mapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (GameObject go in EngineHost.Objects())
                {
                    Camera c = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c == null || !c.enabled) continue;
                    if (go.tag == "MainCamera") return c;
                    any = any ?? c;
                }
                return any;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
        }
    }

    public partial class Sprite : Object { }

    public partial class Renderer : Component
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }
    public partial class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
    public partial class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount { get { return points.Count; } set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public partial class Light : Behaviour
    {
        public Color color = Color.white;
    }

    /// <summary>Remembers the triggers it is given; no animation plays.</summary>
    public partial class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public string LastTrigger { get { return Triggers.Count == 0 ? null : Triggers[Triggers.Count - 1]; } }
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    /// <summary>Plays nothing; isPlaying is true from Play until Stop.</summary>
    public partial class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters it is given.</summary>
    public partial class AudioMixer : Object
    {
        public readonly Dictionary<string, float> Values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return Values.TryGetValue(name, out value); }
    }
    public partial class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer = new AudioMixer();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only here so the namespace exists (C# has no empty namespaces): StartGameBuyProps names it in a
    /// using but uses nothing from it.</summary>
    internal class NamespacePlaceholder { }
}

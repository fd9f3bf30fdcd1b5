// Stand-in for the Unity engine's assets, sound, animation, renderers, lights, 3D text and immediate-mode GUI.
// Nothing is drawn or heard: each part keeps the state and timing that the scripts read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class AudioClip : Object
    {
        /// <summary>Set by the asset importer (here: by whoever builds the scene).</summary>
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> played = new List<AudioClip>();
        double endsAt = -1;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => Host.time < endsAt;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            played.Add(clip);
            endsAt = System.Math.Max(endsAt, Host.time + clip.length / System.Math.Max(System.Math.Abs(pitch), 0.01f));
        }

        public void Stop() => endsAt = -1;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class Animation : Behaviour
    {
        double endsAt = -1;
        public AnimationClip clip { get; set; }
        public bool isPlaying => Host.time < endsAt;

        public bool Play()
        {
            if (clip == null) return false;
            endsAt = Host.time + clip.length;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Only records the value: no states or transitions run, unlike Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public static int StringToHash(string name)
        {
            int h = unchecked((int)2166136261);
            foreach (char c in name) h = unchecked((h ^ c) * 16777619);
            return h;
        }
    }

    public struct AnimatorStateInfo { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
        internal Material Copy() => (Material)MemberwiseClone();
    }

    public class Renderer : Component
    {
        internal static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
        Material own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = new Material();

        public Material material
        {
            get { if (own == null) own = sharedMaterial.Copy(); return own; }
            set { own = value; sharedMaterial = value; }
        }

        /// <summary>
        /// Visibility is tested only at the transform's position against the main camera's view,
        /// not with the renderer's bounds and every camera as in Unity.
        /// </summary>
        internal static void CheckVisibility()
        {
            Camera cam = Camera.main;
            foreach (var go in Host.objects.ToArray())
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is Renderer r)) continue;
                    bool now = cam != null && go.InScene && r.enabled && cam.Sees(r.transform.position);
                    visible.TryGetValue(r, out bool was);
                    if (now == was) continue;
                    visible[r] = now;
                    Host.Broadcast(go, now ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        internal int clears;
        public void Clear() => clears++;
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public void Play() => playing = true;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class Sprite : Object { }

    public class Font : Object
    {
        public Material material { get; } = new Material();
    }

    public enum TextAnchor { MiddleCenter = 4 }

    public class TextMesh : Component
    {
        public TextAnchor anchor { get; set; }
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public string text { get; set; }
    }

    public class CanvasRenderer : Component
    {
        internal float alpha = 1f;
        public void SetAlpha(float alpha) => this.alpha = alpha;
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        internal static readonly List<string> shown = new List<string>();
        static Vector2 origin;

        internal static void BeginFrame() => shown.Clear();

        static bool Inside(Rect r)
        {
            Vector3 m = Input.mousePosition;
            return r.Contains(new Vector2(m.x - origin.x, Screen.height - m.y - origin.y));
        }

        public static bool Button(Rect position, string text)
        {
            shown.Add(text);
            return Input.GetMouseButtonUp(0) && Inside(position);
        }

        public static void Label(Rect position, string text) => shown.Add(text);

        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text)
        {
            shown.Add(text);
            origin = new Vector2(clientRect.x, clientRect.y);
            func(id);
            origin = new Vector2(0, 0);
            return clientRect;
        }
    }
}

// Stand-in for the Unity engine (not Unity): camera and raycasts, colliders, renderers, text
// meshes, fonts, textures, animation and audio. Plain: each keeps what the game sets and reads,
// and nothing is rendered or played aloud; sounds are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public static Camera main => Engine.ActiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(ScreenToWorldPoint(p).x, ScreenToWorldPoint(p).y, transform.position.z), Vector3.forward);
        /// <summary>
        /// Draws nothing here, whereas in Unity Render draws the camera's view into its target.
        /// </summary>
        public void Render() { }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>Hits the enabled BoxColliders of active objects under the ray (box at the object's world position, size times lossy scale), nearest first.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Only the ray's origin x and y are read, so it always looks along +z and counts box
            // colliders alone, whereas Unity casts along the ray's direction against every
            // collider type.
            hitInfo = default;
            bool found = false;
            foreach (BoxCollider box in Engine.ActiveObjects().Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled))
            {
                Vector3 center = box.transform.position + box.center, size = Vector3.Scale(box.size, box.transform.lossyScale);
                if (Math.Abs(ray.origin.x - center.x) > Math.Abs(size.x) / 2 || Math.Abs(ray.origin.y - center.y) > Math.Abs(size.y) / 2) continue;
                float distance = center.z - Math.Abs(size.z) / 2 - ray.origin.z;
                if (distance < 0 || distance > maxDistance || (found && distance > hitInfo.distance)) continue;
                hitInfo = new RaycastHit { transform = box.transform, distance = distance };
                found = true;
            }
            return found;
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Material : Object { }
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public struct CharacterInfo { public int advance; }
    public class Font : Object
    {
        /// <summary>A plain advance of 10 for every character.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            // Unity gives each glyph its own advance from the font and returns false for a
            // character not yet in the font texture.
            info = new CharacterInfo { advance = 10 };
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float characterSize = 1;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Copies nothing, whereas Unity reads the active render target into the texture; Apply
        /// likewise uploads nothing here.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A real PNG of the texture's size; the stand-in renders nothing, so its pixels are blank.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, width); BigEndian(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[width * 4 + 1];
                for (int y = 0; y < height; y++) z.Write(row);
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, long v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(tail);
        }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Rect, pivot and pixels per unit are ignored, whereas Unity builds the sprite from that
        /// part of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, name = texture.name };
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> Triggers = new List<string>();
        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }
    public class AnimationState { public float time; }
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string lastPlayed;
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
        public bool Play(string animation) { lastPlayed = animation; return true; }
    }

    public class AudioClip : Object { }
    /// <summary>Plays nothing aloud: Play and Stop are printed, and a source set to play on awake starts when enabled.</summary>
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public bool isPlaying { get; private set; }
        void OnEnable() { if (playOnAwake) Play(); }
        public void Play() { isPlaying = true; Engine.Write("Sound: " + name + " play"); }
        public void Stop() { isPlaying = false; Engine.Write("Sound: " + name + " stop"); }
    }

    /// <summary>The Android bridge: each Call is printed and recorded; Call&lt;T&gt; answers what the host set (default(T)).</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
        protected readonly string className;
        /// <summary>
        /// No Java object is made and the arguments are ignored.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args ?? new object[0]) + ")";
            Calls.Add(call);
            Engine.Write("Android: " + call);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answers.TryGetValue(methodName, out string value) ? (T)Convert.ChangeType(value, typeof(T)) : default;
        }
        /// <summary>
        /// Returns a new bridge object named after the field instead of reading the Java static
        /// field, so the cast only works when T is an AndroidJavaObject type.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

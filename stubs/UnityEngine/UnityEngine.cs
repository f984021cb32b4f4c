// Stands in for the Unity engine, which is not rebuilt here: only the members that the
// game's scripts call, plus Engine, the engine's part (frames, level loads, input and what
// a frame drew) that Player and the tests drive. It draws nothing and plays nothing:
// what a frame drew is kept in Engine.drawn, and each sound played is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static Vector2 mouse;	// top-left origin, as GUI rects
		public static bool click;		// the left button went down in this frame
		public static KeyCode key;		// the key that went down in this frame
		public static readonly List<Drawn> drawn = new List<Drawn>();	// what the last frame drew

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string nextLevel;
		internal static bool clickUsed;
		static Action<string> buildLevel;

		// A new run: no objects, no PlayerPrefs, a 1280x720 window on a 1920x1080 display.
		public static void Reset(string dataPath, Action<string> build) {
			foreach (GameObject o in objects) o.Destroy();
			objects.Clear();
			PlayerPrefs.values.Clear();
			Application.dataPath = dataPath;
			buildLevel = build;
			nextLevel = null;
			Screen.SetResolution(1280, 720, false);
			Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
			mouse = new Vector2(0, 0);
			click = false;
			key = KeyCode.None;
			drawn.Clear();
		}

		// Every object not given to DontDestroyOnLoad goes, then the host builds the level.
		public static void Load(string level) {
			foreach (GameObject o in objects.ToArray()) {
				if (!o.kept) {
					o.Destroy();
					objects.Remove(o);
				}
			}
			buildLevel(level);
		}

		// Start (once), Update, then OnGUI (higher GUI.depth first); a level asked for loads at the end.
		public static void Frame(float step) {
			Time.deltaTime = step;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour s in scripts) {
				if (!s.started) {
					s.started = true;
					Send(s, "Start");
				}
			}
			foreach (MonoBehaviour s in scripts) Send(s, "Update");
			drawn.Clear();
			clickUsed = false;
			foreach (MonoBehaviour s in scripts.OrderByDescending(s => s.guiDepth)) {
				GUI.depth = s.guiDepth;
				GUI.tooltip = string.Empty;
				GUI.color = Color.white;
				Send(s, "OnGUI");
				s.guiDepth = GUI.depth;
			}
			click = false;
			key = KeyCode.None;
			if (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		internal static void Send(MonoBehaviour s, string message) {
			MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	// One thing a frame drew: kind is "texture", "label" or "button"; text is a label's text,
	// or a button's tooltip (its text when it has none).
	public class Drawn {
		public string kind;
		public Rect rect;
		public string text;
		public Texture texture;
		public Color color;
	}

	public class Object {
		public string name;
		internal bool destroyed;
		internal bool kept;

		public static void DontDestroyOnLoad(Object target) {
			target.kept = true;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			if ((object)b == null) return (object)a == null || a.destroyed;
			if ((object)a == null) return b.destroyed;
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.Send(m, "Awake");
			return c;
		}

		internal void Destroy() {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component { }

	public class MonoBehaviour : Component {
		internal bool started;
		internal int guiDepth;
	}

	public struct Vector2 {
		public float x;
		public float y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Mathf {
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
	}

	public struct Resolution {
		public int width;
		public int height;
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution;	// the display's size, which the host sets

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static string dataPath { get; internal set; }
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
	}

	public static class Resources {
		public static void UnloadUnusedAssets() { }
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input {
		public static bool anyKeyDown { get { return Engine.click || Engine.key != KeyCode.None; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.click; }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public static readonly Texture2D whiteTexture = new Texture2D(4, 4);

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Takes the size from the PNG's IHDR header; the pixels are not decoded.
		public bool LoadImage(byte[] data) {
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public bool richText;
		public bool wordWrap;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent {
		public Texture image;
		public string text = string.Empty;
		public string tooltip = string.Empty;
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
		public GUIContent(string text) { this.text = text; }
	}

	public static class GUI {
		public static int depth;
		public static string tooltip = string.Empty;	// of the button under the mouse drawn earlier in this OnGUI
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image) {
			Engine.drawn.Add(new Drawn { kind = "texture", rect = position, texture = image, color = color });
		}

		public static void Label(Rect position, string text) {
			Engine.drawn.Add(new Drawn { kind = "label", rect = position, text = text, color = color });
		}

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), null); }

		// True for a click inside it, once a frame: the first button that takes the click uses it up.
		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			bool over = position.Contains(Engine.mouse);
			if (over) tooltip = content.tooltip;
			Engine.drawn.Add(new Drawn { kind = "button", rect = position, text = content.tooltip != string.Empty ? content.tooltip : content.text, texture = content.image, color = color });
			if (!over || !Engine.click || Engine.clickUsed) return false;
			Engine.clickUsed = true;
			return true;
		}
	}

	public class AudioClip : Object { }

	// Reads a file:// URL's bytes.
	public class WWW {
		public readonly string url;
		public readonly byte[] bytes;
		public WWW(string url) {
			this.url = url;
			bytes = File.ReadAllBytes(url.Replace("file://", string.Empty));
		}
		public AudioClip GetAudioClip(bool threeD) {
			return new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
		}
	}

	// Prints and keeps what it plays.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public void Play() { Console.WriteLine("audio " + clip.name + (loop ? " (loop)" : string.Empty)); }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("audio " + clip.name); }
	}
}

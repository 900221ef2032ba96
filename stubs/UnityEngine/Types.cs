// Stand-in for the Unity engine, not Unity itself: its value types, time, input, PlayerPrefs,
// scenes and the built-in components, with no rendering, sound or real physics behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }
		/// <summary>The unsigned angle in degrees, 0 to 180.</summary>
		public static float Angle (Vector2 from, Vector2 to) {
			double d = from.magnitude * to.magnitude;
			return d == 0 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / Math.PI);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
	}

	/// <summary>Holds Euler angles only: rotations are kept, not applied.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler (Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs(f); }
		public static int Max (int a, int b) { return Math.Max(a, b); }
		public static int Min (int a, int b) { return Math.Min(a, b); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float MoveTowards (float current, float target, float maxDelta) {
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState (int seed) { generator = new System.Random(seed); }
		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) { return max > min ? generator.Next(min, max) : min; }
		/// <summary>
		/// Unity's float Range includes max; here NextDouble stays below 1, so max is excluded.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Time
	{
		/// <summary>
		/// In Unity time and deltaTime are read-only; here they are plain fields that any code can
		/// set.
		/// </summary>
		public static float time, deltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool press, release;
		internal static KeyCode? key;
		/// <summary>
		/// Only button 0 ever reports a press or release here, while Unity reports the other mouse
		/// buttons too.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && press; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && release; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }
	}

	public static class Debug
	{
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	/// <summary>Kept in a plain text file, one key=value a line, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		/// <summary>The file (a stand-in setting: each test has its own).</summary>
		public static string path { get { return file; } set { file = value; values = null; } }

		internal static Dictionary<string, int> saved {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							int i = line.LastIndexOf('=');
							values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt (string key) { return saved.TryGetValue(key, out int value) ? value : 0; }
		/// <summary>
		/// Unity keeps a change in memory until PlayerPrefs.Save or quit, while here each SetInt
		/// rewrites the whole file at once.
		/// </summary>
		public static void SetInt (string key, int value) {
			saved[key] = value;
			File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene(name); }
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel (int index) { SceneManagement.SceneManager.LoadScene(index); }
		[Obsolete("Use SceneManager.GetActiveScene")]
		public static int loadedLevel { get { return Engine.activeScene; } }
		public static void Quit () { Engine.quit = true; }
	}

	/// <summary>A box: centre and size, relative to the object's position.</summary>
	public class Collider : Behaviour
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
	}

	/// <summary>Stands on the ground plane y = 0.</summary>
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }
		/// <summary>
		/// Unity's Move collides with colliders and returns CollisionFlags; here it returns nothing
		/// and only the ground plane stops the motion.
		/// </summary>
		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded)
				p.y = 0;
			transform.position = p;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
	}

	/// <summary>A blank placeholder for the art: visible while it is shown.</summary>
	public class Renderer : Behaviour
	{
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	/// <summary>Clips are names only: the one played last is the one playing.</summary>
	public class Animation : Behaviour
	{
		internal string clip;
		public void Play (string animation) { clip = animation; }
		public void CrossFade (string animation) { clip = animation; }
		public bool IsPlaying (string animation) { return enabled && clip == animation; }
	}

	/// <summary>Has no sound data: it records that it plays.</summary>
	public class AudioSource : Behaviour
	{
		internal int plays;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// In Unity isPlaying turns false when the clip ends; here it stays true until Stop.
		/// </summary>
		public void Play () { isPlaying = true; plays++; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleEmitter : Component { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
		public static void LoadScene (string sceneName) { Engine.pendingScene = Engine.scenes.FindIndex(s => s.Key == sceneName); }
		public static Scene GetActiveScene () { return new Scene { name = Engine.scenes[Engine.activeScene].Key, buildIndex = Engine.activeScene }; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; }
	public class Image : MonoBehaviour { public float fillAmount = 1; }
	public class Button : MonoBehaviour { public bool interactable = true; }
	public class Toggle : MonoBehaviour { public bool isOn; }
}

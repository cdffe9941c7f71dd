// Stand-in for Unity's static services (Input, Time, Screen, Resources, Application, Debug, GUI,
// GUIUtility), its enums and its attributes: only what src/ calls, plus the setters that the
// example host uses to feed input. GUI calls are recorded, not drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Backspace, Return, Escape, UpArrow, DownArrow, F1, F2, F3 }
	public enum ForceMode { Force, VelocityChange }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TextAlignment { Left }
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum EventType { Layout, Repaint }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	/// <summary>Reads a state that the host sets between frames: a key down lasts one frame, a button is down on its first held frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> buttonsDown = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

		public static void PressKey(KeyCode key) => keysDown.Add(key);

		public static void SetButton(string name, bool down)
		{
			if (down && held.Add(name)) buttonsDown.Add(name);
			if (!down) held.Remove(name);
		}

		public static void SetAxis(string name, float value) => axes[name] = value;

		/// <summary>Releases everything, for a new scene.</summary>
		public static void Reset()
		{
			held.Clear();
			axes.Clear();
			EndFrame();
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>The frame time (0.02 s) times timeScale, fixed for the frame.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
	}

	/// <summary>Loads the assets under Assets/ (relative to the working directory, as in the editor).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>Assets/Resources/name.png as a Texture2D, or name.mat as a Material; null when neither is there.</summary>
		public static Object Load(string name) => LoadFile("Assets/Resources/" + name + ".png") ?? LoadFile("Assets/Resources/" + name + ".mat");

		static Object LoadFile(string path)
		{
			if (loaded.TryGetValue(path, out var asset)) return asset;
			if (!File.Exists(path)) return null;
			string name = Path.GetFileNameWithoutExtension(path);
			if (path.EndsWith(".mat"))
				asset = new Material { name = name };
			else
			{
				// A PNG's IHDR chunk holds the width and height, big-endian, at bytes 16 and 20.
				byte[] header = new byte[24];
				using (var file = File.OpenRead(path)) file.ReadExactly(header);
				asset = new Texture2D { name = name, width = BigEndian(header, 16), height = BigEndian(header, 20) };
			}
			loaded[path] = asset;
			return asset;
		}

		static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
	}

	public static class Application
	{
		/// <summary>Assets/StreamingAssets under the working directory, as in the editor.</summary>
		public static string streamingAssetsPath => Path.GetFullPath("Assets/StreamingAssets");

		/// <summary>Asks the host to open scene index at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.PendingLevel = index;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log(message?.ToString());
		public static void LogError(object message) => Engine.Log("Error: " + message);
	}

	public class GUIStyle { }

	/// <summary>The GUI event that the OnGUI pass handles: the engine sets its type before each pass.</summary>
	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type { get; internal set; }
	}

	/// <summary>Records what each OnGUI pass draws, with the rotation of GUI.matrix.</summary>
	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		public static IReadOnlyList<string> Drawn => drawn;
		public static Matrix4x4 matrix;

		static void Record(string what, Rect position, string content) =>
			drawn.Add(what + " " + position + " " + content + (matrix.rotation != 0 ? $" rotated {matrix.rotation:0.#}" : ""));

		public static void Label(Rect position, Texture image) => Record("Label", position, image ? image.name : "null");
		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image ? image.name : "null");
		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			Record("TextArea", position, "\"" + text + "\"");
			return text;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) =>
			GUI.matrix = new Matrix4x4 { rotation = GUI.matrix.rotation + angle };
	}
}

// A plain stand-in for the Unity engine, not the engine: only what src/DialogSystem.cs calls and
// what the host part (example/) needs to pass a key press on. GUI.Box prints what it would draw.
using System;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		// False for null, true otherwise.
		public static implicit operator bool(Object exists) {
			return exists is not null;
		}
	}

	public class MonoBehaviour : Object {
	}

	public class GUISkin : Object {
	}

	// A blank placeholder with a name: the portraits' art is not part of the project.
	public class Texture : Object {
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public enum KeyCode {
		None = 0,
		Space = 32,
	}

	public static class Input {
		// The host sets this before each frame's Update to the key that went down in that frame.
		public static KeyCode key_down_this_frame;

		public static bool GetKeyDown(KeyCode key) {
			return key == key_down_this_frame;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class GUI {
		public static GUISkin skin;

		public static void Box(Rect position, string text) {
			Console.WriteLine("Box " + position + ": " + text);
		}

		public static void Box(Rect position, Texture image) {
			Console.WriteLine("Box " + position + ": texture " + image.name);
		}
	}
}

// Stand-in for the Unity 3.x engine (not Unity's code): application, screen, time, input, physics,
// logging and the immediate-mode GUI. Input and the collider under the pointer are fed by the host;
// the GUI draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum iPhoneGeneration { Unknown, iPad3Gen }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public enum KeyCode
	{
		None, Backspace, Return, Escape, Space, R, S, KeypadEnter, F1, F4, F5, F6, LeftAlt
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}

	public static class Application
	{
		public static bool runInBackground;
		public static int targetFrameRate = -1;

		public static string dataPath { get { return Engine.dataPath; } }
		public static string streamingAssetsPath { get { return Engine.dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Unity"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static bool isEditor { get { return true; } }

		public static void Quit() { Engine.Quit(); }
		public static void CancelQuit() { }

		/// <summary>
		/// In this stub OpenURL only logs the address. Unity opens the address in the system
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.log("Application.OpenURL: " + url); }

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.Post(() => { Engine.LoadScene(levelName); op.isDone = true; });
			return op;
		}
	}

	public static class Screen
	{
		public static bool fullScreen = true;
		public static bool showCursor = true;

		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static Resolution currentResolution { get { return new Resolution { width = 1024, height = 768 }; } }
		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }
		/// <summary>
		/// In this stub only fullScreen changes, and width and height stay 1024 by 768. Unity
		/// switches to the requested size.
		/// </summary>
		public static void SetResolution(int width, int height, bool full) { fullScreen = full; }
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class QualitySettings
	{
		public static int maxQueuedFrames = 2;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly bool[] buttonHeld = new bool[3];
		internal static readonly bool[] buttonDown = new bool[3];
		internal static readonly bool[] buttonUp = new bool[3];
		internal static Vector3 mouse = new Vector3(512f, 384f, 0f);
		internal static string typed = string.Empty;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return buttonHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static string inputString { get { return typed; } }
		/// <summary>
		/// In this stub GetAxis always gives 0 and there are never any touches. Unity reports the
		/// configured axis value and the live touches.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }
	}

	// There is no renderer to cast against: every cast hits the collider the host points at.
	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Engine.Pointed(out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Engine.Pointed(out hitInfo); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.log("Error: " + message); }
	}

	public sealed class GUILayoutOption { }

	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
		/// <summary>
		/// In this stub Button always returns false, so no GUI button ever reports a click. Unity
		/// returns true on the frame a button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return clientRect; }
		public static void DragWindow() { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}

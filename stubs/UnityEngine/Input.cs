// Stand-in for the engine's input, clock, screen and application, which can't be had here: the
// host sets the values that the player and the device would give.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;

		public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>A fixed step of 0.02 s, scaled.</summary>
		public static float deltaTime => 0.02f * timeScale;
		/// <summary>The scaled time since the start, moved on by Engine.Frame.</summary>
		public static float time;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static RuntimePlatform platform;

		/// <summary>Ends the scene; the host builds the level of that name.</summary>
		public static void LoadLevel(string name)
		{
			Engine.Clear();
			Engine.level = name;
		}
	}
}

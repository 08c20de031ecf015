// Stand-in for the Unity engine's runtime classes (UnityEngine), not the engine itself: time, input,
// a fixed screen, the log, levels, saved preferences and the camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled by timeScale, as time is.</summary>
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>The scene is cleared at the end of the frame and the level recorded.</summary>
		public static void LoadLevel(string name) { Engine.level = name; }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fighter")).FullName; }
		}

		/// <summary>Nothing is rendered: an empty placeholder file stands at the path.</summary>
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, new byte[0]); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}
}

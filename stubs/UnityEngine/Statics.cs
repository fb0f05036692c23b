// Stand-in for the UnityEngine services that the scripts call: time, input, screen, saved
// preferences, levels, log, immediate-mode GUI and rendering. Nothing is drawn or saved to disk.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Host.clock;
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>The keys that the host pressed for this frame.</summary>
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		/// <summary>The axes as the host holds them.</summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static float GetFloat(string key) => prefs.TryGetValue(key, out object value) ? (float)value : 0;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Levels are numbered in the order in which their names were first loaded.</summary>
		public static int loadedLevel => Host.levels.IndexOf(loadedLevelName);

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => Host.pending = name;
		public static void LoadLevel(int index) => Host.pending = Host.levels[index];
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color backgroundColor;
		/// <summary>What each control drew this frame.</summary>
		public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
		/// <summary>The button label that the host clicks for this frame.</summary>
		public static string clicked;

		public static void Box(Rect position, string text) => drawn.Add(("Box", position, text));
		public static void Label(Rect position, string text) => drawn.Add(("Label", position, text));

		public static bool Button(Rect position, string text)
		{
			drawn.Add(("Button", position, text));
			return text == clicked;
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public readonly Shader shader;
		/// <summary>The values set on the material, by property name.</summary>
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) => this.shader = shader;

		public void SetFloat(string name, float value) => values[name] = value;
		public void SetVector(string name, Vector2 value) => values[name] = value;
	}

	public class RenderTexture : Object
	{
		/// <summary>What the last blit into this texture was given; nothing is drawn.</summary>
		public RenderTexture blitSource;
		public Material blitMaterial;
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture destination, Material material)
		{
			destination.blitSource = source;
			destination.blitMaterial = material;
		}
	}
}

// Stand-in for the Unity engine's services: level loading, time, input, the screen, the log,
// PlayerPrefs kept in a file and Resources loaded from Assets/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }

	public enum KeyCode { Escape, Home }

	public static class Application
	{
		public static int targetFrameRate;

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The level loads before the next frame; the scene's objects end except the kept ones.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit() {
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 640; } }

		public static int height { get { return 1136; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, one "key TAB value" line each.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> data;

		static Dictionary<string, string> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, string>();
				if (File.Exists(FileName)) {
					foreach (string line in File.ReadAllLines(FileName)) {
						string[] parts = line.Split('\t');
						if (parts.Length == 2) data[parts[0]] = parts[1];
					}
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Data[key] = value.ToString(); }

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue) {
			string value;
			return Data.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Data[key] = value; }

		public static void DeleteAll() { Data.Clear(); }

		public static void Save() { File.WriteAllLines(FileName, Data.Select(p => p.Key + "\t" + p.Value)); }

		/// <summary>Written and dropped at the end of a run, so the next run reads the file.</summary>
		internal static void Unload() {
			if (data != null) Save();
			data = null;
		}
	}

	/// <summary>Text files become TextAssets, .wav files AudioClips, and registered prefabs GameObjects.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type) {
			Object asset = Engine.LoadPrefab(path);
			string folder = Path.Combine("Assets", "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = asset == null && Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
			if (file != null && file.EndsWith(".txt")) {
				asset = new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			else if (file != null && file.EndsWith(".wav")) {
				byte[] bytes = File.ReadAllBytes(file);
				asset = new AudioClip { name = name, length = (bytes.Length - 44) / (float)BitConverter.ToInt32(bytes, 28) };
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}
}

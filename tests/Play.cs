using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: its start and its typed commands.</summary>
static class Play
{
	/// <summary>A new run up to the main menu, as if the process started again; fresh drops the saved preferences.</summary>
	public static void Start(bool fresh = true) {
		Engine.Reset();
		if (fresh) PlayerPrefs.DeleteAll();
		GP.mEnterMainMenuSceneCount = 0;
		GP.mPlayedCount = 0;
		Program.Start();
	}

	public static void Do(string line) { Program.Do(line); }

	public static string Scene { get { return Application.loadedLevelName; } }

	public static T Get<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static string Text(string name) { return Get<UILabel>(name).text; }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	/// <summary>Loads a scene built by the test, keeping what the last scenes kept.</summary>
	public static void Load(Action build) {
		Engine.AddScene("Test", build);
		Application.LoadLevel("Test");
		Engine.Frames(1);
	}

	/// <summary>What the game and the stand-ins print meanwhile.</summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}

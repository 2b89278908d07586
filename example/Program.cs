// Plays the engine's part for a player at a console: loads Boot, then reads typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Help = "commands: frames N | click NAME | drag NAME DX | tap | key NAME | load SCENE | show | quit";

	public static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && Do(line)) { }
		Engine.Reset();
	}

	/// <summary>Registers the scenes, loads Boot and runs its first frames.</summary>
	public static void Start() {
		Scenes.Register();
		Application.LoadLevel("Boot");
		Engine.Frames(10);
	}

	/// <summary>Runs one typed command; false once the player quits. Click, drag, tap, key and
	/// load are each followed by ten frames (a sixth of a second), so their effect shows.</summary>
	public static bool Do(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		try {
			switch (command) {
				case "frames":
					Engine.Frames(int.Parse(arg));
					return true;
				case "click":
					Active(arg).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
					break;
				case "drag":
					string[] drag = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Active(drag[0]).SendMessage("OnDrag", new Vector2(float.Parse(drag[1], CultureInfo.InvariantCulture), 0f), SendMessageOptions.DontRequireReceiver);
					break;
				case "tap":
					((ScreenColliderScript)UnityEngine.Object.FindObjectOfType(typeof(ScreenColliderScript))).gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					break;
				case "key":
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					break;
				case "load":
					Application.LoadLevel(arg);
					break;
				case "show":
					Show();
					return true;
				case "quit":
					return false;
				case "":
					return true;
				default:
					Console.WriteLine(Help);
					return true;
			}
			Engine.Frames(10);
		}
		catch (Exception e) when (!(e is OutOfMemoryException)) {
			Console.WriteLine("error: " + e.Message);
		}
		return true;
	}

	static GameObject Active(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object named " + name);
		return go;
	}

	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType(typeof(UIWidget)).Cast<UIWidget>()) {
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			string what = label != null ? "\"" + label.text + "\"" : sprite != null ? "[" + sprite.spriteName + "]" : string.Empty;
			Vector3 pos = w.transform.position;
			Console.WriteLine("  " + w.name + " " + what + " at (" + Math.Round(pos.x) + ", " + Math.Round(pos.y) + ")");
		}
	}
}

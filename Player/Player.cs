// Does the engine's part for the game's scripts: builds the levels, runs frames of 1/60 s
// and feeds input, read as commands from standard input (see README.md).
using System;
using System.IO;
using UnityEngine;

public static class Player {

	const float step = 1f / 60f;

	public static void Main(string[] args) {
		Boot(args.Length > 0 ? args[0] : ".");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	// DIR holds GameMaterial; the scripts reach it from Application.dataPath as "/../../GameMaterial/".
	public static void Boot(string dir) {
		Engine.Reset(Path.GetFullPath(dir) + "/Game/Game_Data", Build);
		Engine.Load("First");
		Engine.Frame(step);
	}

	// The levels; any other is empty, where only the objects given to DontDestroyOnLoad stay.
	static void Build(string level) {
		Console.WriteLine("level " + level);
		if (level == "First") {
			new GameObject("First").AddComponent<FirstScript>();
			GameObject keep = new GameObject("System");
			keep.AddComponent<Dontdestroy>();
			keep.AddComponent<CreateSoundScript>();
			keep.AddComponent<CreateSeScript>();
			keep.AddComponent<InformationScript>();
			keep.AddComponent<QSaveQLoadScript>();
		} else if (level == "SceneMode") {
			new GameObject("SceneMode").AddComponent<SceneModeScript>();
		} else if (level == "LoadScene") {
			new GameObject("LoadScene").AddComponent<LoadScript>();
		}
	}

	public static void Command(string line) {
		string[] w = line.Split(' ', 3);
		switch (w[0]) {
		case "scene":
			Engine.Load(w[1]);
			break;
		case "pref":
			if (w.Length > 2) {
				PlayerPrefs.SetString(w[1], w[2]);
			} else {
				Console.WriteLine(w[1] + " " + PlayerPrefs.GetString(w[1]));
			}
			return;
		case "move":
			Engine.mouse = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			break;
		case "click":
			Engine.mouse = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			Engine.click = true;
			break;
		case "key":
			Engine.key = Enum.Parse<KeyCode>(w[1]);
			break;
		case "fullscreen":
			Screen.currentResolution = new Resolution { width = int.Parse(w[1]), height = int.Parse(w[2]) };
			Screen.fullScreen = true;
			break;
		case "window":
			Screen.SetResolution(1280, 720, false);
			break;
		case "wait":
			for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0; i--) {
				Engine.Frame(step);
			}
			return;
		case "show":
			foreach (Drawn d in Engine.drawn) {
				if (d.kind != "texture") {
					Console.WriteLine(d.kind + " " + d.rect.x + " " + d.rect.y + " " + d.rect.width + " " + d.rect.height + " " + d.text);
				}
			}
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame(step);
	}
}

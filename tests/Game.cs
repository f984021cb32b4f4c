using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine and the scripts keep static state: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One Player run on its own copy of GameMaterial (without SaveData); Run returns what it printed.
public sealed class Game : IDisposable {
	public readonly string dir = Directory.CreateTempSubdirectory("game").FullName;
	public string Material => Path.Combine(dir, "GameMaterial");
	readonly StringWriter output = new StringWriter();
	bool booted;

	public Game() {
		string from = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(from, "GameMaterial"))) from = Path.GetDirectoryName(from);
		from = Path.Combine(from, "GameMaterial");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
			string name = Path.GetRelativePath(from, file);
			// Every game boots with no save files; tests lay down those they need with Write, Seen
			// and Save.
			if (name.StartsWith("SaveData")) continue;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Material, name)));
			File.Copy(file, Path.Combine(Material, name));
		}
	}

	public string Run(params string[] commands) {
		// The writer keeps all earlier output, so only what this call adds is returned.
		int start = output.GetStringBuilder().Length;
		// Set on every call, as another Game may have taken Console since.
		Console.SetOut(output);
		if (!booted) {
			booted = true;
			Player.Boot(dir);
		}
		foreach (string c in commands) Player.Command(c);
		return output.ToString().Substring(start);
	}

	public void Write(string name, string text) {
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Material, name)));
		File.WriteAllText(Path.Combine(Material, name), text);
	}

	// DidScene with these scenes (1-20) seen.
	public void Seen(params int[] scenes) {
		Write("SaveData/DidScene", string.Concat(Enumerable.Range(1, 20).Select(n => scenes.Contains(n) ? "1\n" : "0\n")));
	}

	// A save as the save screen writes it: 12 key value lines, the 13th nowtext; and its thumbnail.
	public void Save(int num, string nowtext) {
		// num:00 pads to two digits: slot 6 is savedata06d.
		Write($"SaveData/savedata{num:00}d", string.Concat(Enumerable.Range(1, 12).Select(n => $"key{n} value {n}\n")) + "nowtext " + nowtext + "\n");
		File.Copy(Path.Combine(Material, "Thumbnail/CG_s_01.png"), Path.Combine(Material, $"SaveData/savedata{num:00}t.png"));
	}

	// The full-screen overlay of a fade, if the last frame drew one.
	public static Drawn Overlay() {
		return Engine.drawn.LastOrDefault(d => d.texture == Texture2D.whiteTexture);
	}

	public void Dispose() {
		Directory.Delete(dir, true);
	}
}

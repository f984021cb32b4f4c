/*
 * Boots a copy that holds only a prepared SystemData, then checks the SaveData files and
 * PlayerPrefs that boot leaves; a second copy checks the SystemData that is made fresh.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void BootMakesSaveDataKeepsSystemDataAndAsksForTheTitle() {
		using Game game = new Game();
		game.Write("SaveData/SystemData", "False\n");
		// Boot's single frame asks for GameTitle, which loads at that frame's end, so drawn still
		// holds First's frame.
		Assert.Equal("level First\nlevel GameTitle\n", game.Run());
		Assert.Equal(new Rect(0, 0, 1280, 720), Engine.drawn[0].rect);
		string save = Path.Combine(game.Material, "SaveData");
		string[] backlog = File.ReadAllLines(Path.Combine(save, "BackLog"));
		Assert.Equal(Enumerable.Repeat("0 empty empty", 100).Append("1"), backlog);
		Assert.Equal("False\n", File.ReadAllText(Path.Combine(save, "SystemData")));
		Assert.True(File.Exists(Path.Combine(save, "DidCG")));
		Assert.Equal(Enumerable.Repeat("0", 20), File.ReadAllLines(Path.Combine(save, "DidScene")));
		Assert.Equal(("First", "First", 1), (PlayerPrefs.GetString("from"), PlayerPrefs.GetString("base"), PlayerPrefs.GetInt("SLPageN")));
		// A destroyed object equals null, so this shows that the kept objects outlived that load.
		Assert.True(CreateSoundScript.instanse != null && QSaveQLoadScript.instanse != null);

		using Game fresh = new Game();
		fresh.Run();
		Assert.Equal(10, File.ReadAllLines(Path.Combine(fresh.Material, "SaveData/SystemData")).Length);
	}
}

/*
 * Drives the LoadScene screen over saves written by Game.Save: which slots a page shows, the page
 * kept in SLPageN, the dialog that hands a save to GameMain, the buttons that depend on the from
 * pref, and ChangeBG.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

public class LoadScreenTests {
	[Fact]
	public void LoadScreenShowsTheSavesOfItsPageAndStoresThePageSwitched() {
		using Game game = new Game();
		game.Save(1, "はじまりの朝");
		game.Save(6, "放課後の屋上");
		// Slot 6 is not on the first page, so only slot 1's nowtext is labelled.
		string page1 = game.Run("scene LoadScene", "wait 0.5", "show");
		Assert.Contains("label 211 255 380 110 はじまりの朝\n", page1);
		Assert.DoesNotContain("放課後の屋上", page1);
		// Hovering off and on again reuses the art already loaded, and makes no new texture.
		game.Run("move 75 214");
		// Each move runs one frame; the button whose tooltip, or text when it has none, is 5 has
		// its texture compared by instance.
		Texture page2 = Engine.drawn.Last(d => d.kind == "button" && d.text == "5").texture;
		game.Run("move 1190 500", "move 75 214");
		Assert.Same(page2, Engine.drawn.Last(d => d.kind == "button" && d.text == "5").texture);
		Assert.Contains("label 621 255 380 110 放課後の屋上\n", game.Run("click 75 214", "wait 0.1", "show"));
		Assert.Equal(2, PlayerPrefs.GetInt("SLPageN"));
		Assert.Contains("放課後の屋上", game.Run("scene LoadScene", "wait 0.5", "show"));
	}

	[Fact]
	public void OccupiedSlotAsksThenHandsTheSaveToGameMain() {
		using Game game = new Game();
		game.Save(2, "夕暮れの教室");
		game.Run("scene LoadScene", "wait 0.5");
		Assert.DoesNotContain("はい", game.Run("click 400 500", "wait 0.1", "show"));
		Assert.Contains("label 440 300 400 40 このデータをロードしますか？\n", game.Run("click 800 200", "wait 0.1", "show"));
		Assert.DoesNotContain("はい", game.Run("click 720 400", "wait 0.1", "show"));
		// The dialog opens again and the click at 560 400 accepts it, where 720 400 had closed it
		// without loading.
		string output = game.Run("click 800 200", "wait 0.1", "click 560 400", "wait 1.2");
		Assert.EndsWith("across number=2\nacross to main\nlevel GameMain\n", output);
		// Each save line is split at its first space, so the line key7 value 7 becomes the pref
		// key7 holding value 7.
		Assert.Equal("value 7", PlayerPrefs.GetString("key7"));
		Assert.Equal("夕暮れの教室", PlayerPrefs.GetString("nowtext"));
		Assert.Equal("LoadGame", PlayerPrefs.GetString("base"));
	}

	[Fact]
	public void TitleAsksOnlyWhenComingFromTheGameAndSaveGoesToSaveScene() {
		using Game game = new Game();
		game.Run("pref from GameMain", "scene LoadScene", "wait 0.5");
		Assert.Contains("label 440 300 400 40 タイトルに戻りますか？\n", game.Run("click 1190 500", "wait 0.1", "show"));
		Assert.EndsWith("level GameTitle\n", game.Run("click 560 400", "wait 1.2"));
		string direct = game.Run("pref from First", "scene LoadScene", "wait 0.5", "show", "click 1190 500", "wait 1.2");
		// Coming from First, no button is drawn at 1118 391, and the title click loads GameTitle
		// without asking.
		Assert.DoesNotContain("button 1118 391", direct);
		Assert.DoesNotContain("タイトルに戻りますか？", direct);
		Assert.EndsWith("level GameTitle\n", direct);
		Assert.EndsWith("Load\naudio sys_yes\nlevel SaveScene\n", game.Run("pref from SaveScene", "scene LoadScene", "wait 0.5", "click 1190 420", "wait 1.2"));
	}

	[Fact]
	public void ChangeBGSwapsTheBackground() {
		using Game game = new Game();
		game.Run("scene LoadScene", "wait 0.5");
		File.Copy(Path.Combine(game.Material, "saveloadimage/sam_bg.png"), Path.Combine(game.Material, "bgimage/sam_bg.png"));
		LoadScript.instanse.ChangeBG("sam_bg");
		game.Run("wait 0.1");
		// After one more frame, the first thing drawn, the background, takes a 400 by 260 rect.
		Assert.Equal(new Rect(0, 0, 400, 260), Engine.drawn[0].rect);
	}
}

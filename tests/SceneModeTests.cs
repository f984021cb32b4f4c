/*
 * Drives the SceneMode screen: the seen share read from DidScene, which scene buttons start
 * GameMain, the side menu buttons and their sounds, and when its BGM plays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneModeTests {
	[Fact]
	public void SceneScreenShowsTheSeenShareAndPlaysItsBgmOnlyFromTheTitle() {
		using Game game = new Game();
		game.Seen(1, 3, 5);
		string fromFirst = game.Run("scene SceneMode", "wait 1.2", "show");
		// Scenes 1, 3 and 5 are seen out of 20, which gives 3 / 20 = 15 percent, labelled 15; boot
		// left from at First, so no audio plays.
		Assert.Contains("label 202 47 20 20 15\n", fromFirst);
		Assert.Equal(20, Engine.drawn.Count(d => d.kind == "button" && d.rect.width == 180));
		Assert.DoesNotContain("audio", fromFirst);
		Assert.Contains("audio bgm_scene (loop)\n", game.Run("pref from GameTitle", "scene SceneMode", "wait 1.2"));
		// DidScene gone: nothing seen.
		System.IO.File.Delete(game.Material + "/SaveData/DidScene");
		Assert.Contains("label 202 47 20 20 0\n", game.Run("scene SceneMode", "wait 1.2", "show"));
	}

	[Fact]
	public void SeenSceneGoesOnToGameMainAndAnUnseenOneLeavesTheMenu() {
		using Game game = new Game();
		game.Seen(1, 3, 5);
		game.Run("scene SceneMode", "wait 1.2");
		// The button at 350 170 prints nothing and loads no level, while the one at 550 170, for
		// seen scene 3, sets jumptarget to *Scene03 and loads GameMain.
		Assert.Equal("", game.Run("click 350 170", "wait 1.2"));
		Assert.Equal("audio sys_yes\n*Scene03\n3 =call \nlevel GameMain\n", game.Run("click 550 170", "wait 1.2"));
		Assert.Equal("*Scene03", PlayerPrefs.GetString("jumptarget"));
	}

	[Fact]
	public void MenuButtonsReachTheirModesWithSeAndHoverPlaysSysOver() {
		using Game game = new Game();
		game.Run("scene SceneMode", "wait 1.2");
		Assert.Equal("audio sys_over\n", game.Run("move 1190 340"));
		// Hovering off and on again reuses the art already loaded, and makes no new texture.
		Texture cg = Engine.drawn.Last(d => d.kind == "button" && d.text == "1").texture;
		game.Run("move 1190 500", "move 1190 340");
		Assert.Same(cg, Engine.drawn.Last(d => d.kind == "button" && d.text == "1").texture);
		// Each menu button prints its own word and sys_yes, then, once the fade ends, loads
		// CGMode, SoundMode or GameTitle.
		Assert.Equal("CGmode\naudio sys_yes\nlevel CGMode\n", game.Run("click 1190 340", "wait 1.2"));
		game.Run("scene SceneMode", "wait 1.2");
		Assert.Equal("config\naudio sys_yes\nlevel SoundMode\n", game.Run("click 1190 500", "wait 1.2"));
		game.Run("scene SceneMode", "wait 1.2");
		Assert.Equal("gyaraly\naudio sys_yes\nlevel GameTitle\n", game.Run("click 1190 580", "wait 1.2"));
	}
}

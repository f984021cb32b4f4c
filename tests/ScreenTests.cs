/*
 * Each test drives Player commands through a Game and checks the printed level loads, or the rects
 * and colours that the last frame left in Engine.drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// What both screens share: Escape, full screen and the fades.
public class ScreenTests {
	[Fact]
	public void EscapeLeavesEachScreenButNotWhileADialogIsUp() {
		using Game game = new Game();
		Assert.EndsWith("level GameTitle\n", game.Run("scene SceneMode", "wait 1.2", "key Escape", "wait 1.2"));
		game.Run("pref from GameMain", "scene LoadScene", "wait 0.5", "click 1190 500", "wait 0.1");
		// The click at 1190 500 opened the return-to-title dialog, and Escape does nothing while
		// it is up; once 720 400 closes it, Escape goes back to GameMain, the from pref.
		Assert.DoesNotContain("level", game.Run("key Escape", "wait 1.2"));
		Assert.EndsWith("level GameMain\n", game.Run("click 720 400", "key Escape", "wait 1.2"));
	}

	[Fact]
	public void FullScreenOnA16By10DisplayCentresTheLayoutAndAWindowPutsItBack() {
		using Game game = new Game();
		game.Run("scene SceneMode", "wait 1.2");
		// Scaled to 1280 wide, a 1920x1200 display is 800 high, so centring leaves 40 spare above:
		// 47 becomes 87, and on the load screen 471 becomes 511.
		Assert.Contains("label 202 87 20 20 0\n", game.Run("fullscreen 1920 1200", "show"));
		Assert.Contains("label 202 47 20 20 0\n", game.Run("window", "show"));
		Assert.Contains("button 1118 511 160 60 1\n", game.Run("fullscreen 1920 1200", "scene LoadScene", "wait 0.5", "show"));
		Assert.Contains("button 1118 471 160 60 1\n", game.Run("window", "show"));
	}

	[Fact]
	public void FadesInFromOpaqueAndAMenuButtonFadesOutOverTheWholeScreen() {
		using Game game = new Game();
		game.Run("scene SceneMode", "wait 0.05");
		Assert.Equal(1f, Game.Overlay().color.a);
		game.Run("wait 1.5");
		Assert.Null(Game.Overlay());
		game.Run("click 1190 580", "wait 0.5");
		Drawn overlay = Game.Overlay();
		Assert.Same(overlay, Engine.drawn.Last());
		Assert.Equal(new Rect(0, 0, 1280, 720), overlay.rect);
		Assert.Equal((0f, 0f, 0f), (overlay.color.r, overlay.color.g, overlay.color.b));
		Assert.InRange(overlay.color.a, 0.2f, 0.3f);
		game.Run("wait 0.5");
		Assert.InRange(Game.Overlay().color.a, 0.45f, 0.55f);
		Assert.Contains("level GameTitle", game.Run("wait 1.2"));
		// Frame loads the level after OnGUI, so drawn still holds SceneMode's last frame, with the
		// overlay fully opaque.
		Assert.Equal(1f, Game.Overlay().color.a);
	}
}

/*
 * Checks the stage menu: which buttons its Start shows for a stored Lock, which scene each stage
 * handler opens and what it saves, the delayed notice for refused stages, and the chapter button.
 * Each menu is built on a freshly loaded menu scene and given one frame so its Start runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : NewDevice {
	static LevelSelection Menu (int unlocked) {
		SceneManager.LoadScene("menu");
		PlayerPrefs.SetInt("Lock", unlocked);
		LevelSelection menu = Scenes.Menu();
		Host.Frame();
		return menu;
	}

	[Fact]
	public void StartShowsTheFirstLockButtons () {
		LevelSelection menu = Menu(7);
		Assert.Equal(Scenes.handlers.Take(7), menu.levelbtns.Where(b => b.activeSelf).Select(b => b.name));
	}

	[Fact]
	public void EachStageButtonOpensItsSceneOnceUnlockedAndSavesLevel () {
		for (int n = 1; n <= 35; n++) {
			// Stage six is left out because the test below expects it to be refused even when
			// unlocked.
			if (n == 6)
				continue;
			LevelSelection menu = Menu(n);
			typeof(LevelSelection).GetMethod(Scenes.handlers[n - 1]).Invoke(menu, null);
			// Straight after the tap the menu is still active; the level becomes active one frame
			// later.
			Assert.Equal("menu", SceneManager.GetActiveScene().name);
			Host.Frame();
			Assert.Equal("dark" + n, SceneManager.GetActiveScene().name);
			Assert.Equal(n, SceneManager.GetActiveScene().buildIndex);
			// This reads the file, so the setting must have been saved to disk, not only set.
			Assert.Contains("Level\t" + n, File.ReadAllLines(PlayerPrefs.file));
		}
	}

	[Fact]
	public void ALockedStageShowsTheNoticeOnlyAfterTwoSeconds () {
		LevelSelection menu = Menu(7);
		menu.s2level3();
		// Checking at 1.9 and then 2.1 seconds brackets the two-second delay.
		Host.Run(1.9f);
		Assert.False(menu.panel.activeSelf);
		Host.Run(0.2f);
		Assert.True(menu.panel.activeSelf);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void StageSixStaysRefusedWithoutTrial () {
		LevelSelection menu = Menu(35);
		menu.s2level1();
		Host.Run(2.1f);
		Assert.True(menu.panel.activeSelf);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ChapterButtonShowsTheChapter () {
		LevelSelection menu = Menu(3);
		menu.Load_chapter();
		Assert.True(menu.chapter.activeSelf);
	}
}

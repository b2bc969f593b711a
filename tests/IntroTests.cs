/*
 * Plays a level's intro through the stub frame loop and checks its timeline: the runner, the
 * title, the camera, the saved language and when control comes back. It also covers the cases
 * where the intro is skipped. Each test loads dark3 and builds the level after setting the UI
 * culture, which the localization stub reads as the device language.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroTests : NewDevice {
	static void Level (string device) {
		CultureInfo.CurrentUICulture = new CultureInfo(device);
		SceneManager.LoadScene("dark3");
		Scenes.Level();
	}

	static T Get<T> (string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void FirstLoadRunsToTheWallShowsTheTitleAndHandsControlBack () {
		Level("fr-FR");
		Animator titleAnimation = Get<Animator>("levelstart");
		Camera2DFollow cam = Get<Camera2DFollow>("Main Camera");
		PlayerController controller = Get<PlayerController>("Player");
		// At 1.4 seconds control is still off and the runner is still at its start, x -10.
		Host.Run(1.4f);
		Assert.False(controller.enabled);
		Assert.Equal(-10, GameObject.Find("runner").transform.position.x);
		// Waits up to 120 frames, two seconds, for the title animation to switch on.
		for (int i = 0; i < 120 && !titleAnimation.enabled; i++)
			Host.Frame();
		Assert.True(titleAnimation.enabled);
		Assert.Null(GameObject.Find("player"));
		Host.Run(3.05f);
		Assert.Equal("Niveau 3", Get<Text>("levelstart").text);
		Assert.Equal("fr", PlayerPrefs.GetString("language"));
		Assert.Equal("Follower", cam.whichplayer.name);
		Assert.Equal(0, cam.smoothTimeY);
		Host.Run(0.5f);
		Assert.Equal(5, cam.smoothTimeY);
		// The Follower stands at y 3, and smoothTimeY 0 had already snapped the camera there.
		Assert.Equal(3, cam.transform.position.y);
		Assert.False(controller.enabled);
		Host.Run(2.5f);
		Assert.True(controller.enabled);
		Assert.True(Get<Storyline>("story").enabled);
		Assert.True(Get<LoadChapter>("canvas").enabled);
		Assert.NotNull(GameObject.Find("runner"));
		Host.Run(1);
		Assert.Null(GameObject.Find("runner"));
	}

	[Theory]
	[InlineData("fr-FR", "de", "Stufe 3", "de")]
	[InlineData("sv-SE", "", "Level 3", "en")]
	public void ASavedLanguageWinsAndAnUnlistedDeviceLanguageFallsBackToEnglish (string device, string saved, string title, string savedAfter) {
		PlayerPrefs.SetString("language", saved);
		Level(device);
		Host.Run(6);
		Assert.Equal(title, Get<Text>("levelstart").text);
		Assert.Equal(savedAfter, PlayerPrefs.GetString("language"));
	}

	static void AssertSkipped () {
		Assert.True(Get<LoadChapter>("canvas").enabled);
		Assert.True(Get<PlayerController>("Player").enabled);
		foreach (GameObject image in GameObject.FindGameObjectsWithTag("image"))
			Assert.True(image.GetComponent<Animator>().GetBool("one"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("image").Length);
	}

	[Fact]
	public void ALaterLoadSkipsTheIntro () {
		Level("en-US");
		Host.Frame();
		// The second load keeps LevelAnimation.lvanim as the first load left it; only the
		// NewDevice constructor resets it before each test.
		Level("en-US");
		Host.Frame();
		AssertSkipped();
		Assert.NotNull(GameObject.Find("runner"));
		Host.Run(0.12f);
		Assert.Null(GameObject.Find("runner"));
	}

	[Fact]
	public void MultiplayerSkipsTheIntroAndKeepsTheRunner () {
		// This flag is static, so it stays set for the level built next; NewDevice clears it
		// before the following test.
		Player_Control.multiplayer = true;
		Level("en-US");
		Host.Run(6);
		AssertSkipped();
		Assert.False(LevelAnimation.lvanim);
		Assert.Equal(-10, GameObject.Find("runner").transform.position.x);
		Assert.Null(Get<Text>("levelstart").text);
	}
}

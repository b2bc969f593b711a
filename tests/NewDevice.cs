using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, as in a running game: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new device that has just opened the game on its menu scene.</summary>
public abstract class NewDevice {
	protected NewDevice () {
		PlayerPrefs.DeleteAll();
		LanguageManager.Instance.ChangeLanguage("en");
		LevelAnimation.lvanim = false;
		Player_Control.multiplayer = false;
		SceneManager.LoadScene("menu");
	}
}

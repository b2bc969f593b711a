using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that the menu and level scenes hold, with the scripts' fields set as the
/// scenes set them.
/// </summary>
public static class Scenes {
	/// <summary>The stage handlers in button order: s1level1 … s7level5.</summary>
	public static readonly string[] handlers =
		Enumerable.Range(0, 35).Select(i => $"s{i / 5 + 1}level{i % 5 + 1}").ToArray();

	public static LevelSelection Menu () {
		var menu = new GameObject("menu").AddComponent<LevelSelection>();
		menu.levelbtns = handlers.Select(Hidden).ToArray();
		menu.chapter = Hidden("chapter");
		menu.panel = Hidden("panel");
		return menu;
	}

	/// <summary>
	/// A level: the intro's runner with a wall ahead of it, the player, the camera, the UI, and an
	/// Instanced trigger ahead of the player.
	/// </summary>
	public static void Level () {
		var player = Place(new GameObject("Player") { tag = "Player" }, -30, 0);
		player.AddComponent<PlayerController>();
		player.AddComponent<Collider2D>();

		var runner = Place(new GameObject("runner"), -10, 0);
		runner.AddComponent<Rigidbody2D>();
		runner.AddComponent<Animator>();
		runner.AddComponent<Collider2D>();
		var intro = runner.AddComponent<LevelAnimation>();
		intro.player = new GameObject("player");
		Place(new GameObject("wall"), 10, 0).AddComponent<Collider2D>();

		var cam = Place(new GameObject("Main Camera") { tag = "MainCamera" }, -30, 0);
		cam.AddComponent<Camera2DFollow>().whichplayer = player;
		for (int i = 0; i < 2; i++)
			new GameObject("image" + i) { tag = "image" }.AddComponent<Animator>();
		new GameObject("canvas") { tag = "canvas" }.AddComponent<LoadChapter>().enabled = false;
		var title = new GameObject("levelstart");
		title.AddComponent<Text>();
		title.AddComponent<Animator>().enabled = false;
		Place(new GameObject("Follower") { tag = "Follower" }, 12, 3);
		intro.story = new GameObject("story");
		intro.story.AddComponent<Storyline>().enabled = false;

		var prefab = Place(new GameObject("prefab"), 0, -100);
		var trigger = Place(new GameObject("trigger"), -25, 0);
		trigger.AddComponent<Collider2D>().isTrigger = true;
		trigger.AddComponent<Instanced>().rb = prefab.AddComponent<Rigidbody2D>();
	}

	static GameObject Hidden (string name) {
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Place (GameObject o, float x, float y) {
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}
}

// The start: does the engine's part (builds the scenes, runs the frames, taps a button) and prints
// what the game's scripts made of it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Numbers print the same on every device; the device language (LANG) is the UI culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// LOCK must parse as an integer no larger than the 35 handlers, and a negative value still passes.
// Exit code 2 marks a usage error: "7 s2level3" runs, while "40 s1level1" prints the usage.
if (args.Length < 2 || !int.TryParse(args[0], out int unlocked) || unlocked > Scenes.handlers.Length) {
	Console.WriteLine("usage: dotnet run --project example -- LOCK HANDLER [multiplayer]");
	Console.WriteLine("  LOCK: the stored \"Lock\" value, at most 35 (the menu has 35 buttons); HANDLER: s1level1 … s7level5 or Load_chapter");
	return 2;
}
// DeclaredOnly stops inherited public members such as Invoke or StartCoroutine from being taken as
// a button handler. The name must match the method's case exactly.
MethodInfo handler = typeof(LevelSelection).GetMethod(args[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
if (handler == null) {
	Console.WriteLine($"no button calls \"{args[1]}\": LevelSelection has no such handler");
	return 2;
}
// The flag is static and the game's scripts read it, so it is set before any frame runs.
// "multiplayer" counts anywhere among the arguments.
Player_Control.multiplayer = args.Contains("multiplayer");
// Stored before the menu is built, so the menu's Start, sent by the first frame below, reads it.
PlayerPrefs.SetInt("Lock", unlocked);

LevelSelection menu = Scenes.Menu();
Host.Frame();
Console.WriteLine($"Lock {unlocked}, buttons shown: " + string.Join(" ", menu.levelbtns.Where(b => b.activeSelf).Select(b => b.name)));
Console.WriteLine($"tap {args[1]}");
handler.Invoke(menu, null);
// Runs up to three seconds and stops once a scene other than build index 0 is active. If no level
// opens, the notice and chapter watches show what the tap did instead.
Watch(3, () => SceneManager.GetActiveScene().buildIndex > 0,
	("scene", () => $"{SceneManager.GetActiveScene().name} (build index {SceneManager.GetActiveScene().buildIndex})"),
	("notice", () => Shown(menu.panel)),
	("chapter", () => Shown(menu.chapter)));

string level = SceneManager.GetActiveScene().name;
// Still on the menu: the tap opened no level, so there is nothing more to run.
if (SceneManager.GetActiveScene().buildIndex == 0)
	return 0;
Console.WriteLine($"{level} builds its level" + (Player_Control.multiplayer ? " (multiplayer)" : ""));
// LoadScene only empties the object list, so the level's objects are built here, after the switch.
Scenes.Level();
// LevelWatches is called only now because it looks its objects up once and keeps them.
Watch(12, () => Find("runner") == null, LevelWatches());
Console.WriteLine("the player walks into the trigger");
// Putting the player exactly on the trigger makes their unit boxes overlap, so the next frame's
// physics sends the trigger message.
Find("Player").transform.position = Find("trigger").transform.position;
Watch(0.1f, () => false,
	("trigger", () => Find("trigger") == null ? "gone" : "waiting"),
	("spawned", () => Find("prefab(Clone)") is GameObject c ? $"copy at {c.transform.position}, rotation {c.transform.rotation.eulerAngles}" : "nothing"));
Console.WriteLine($"restart: {level} loads again");
// Loading the same scene again removes every object, so a fresh level is built and watched with
// new lookups.
SceneManager.LoadScene(level);
Scenes.Level();
Watch(1, () => false, LevelWatches());
return 0;

static GameObject Find (string name) => GameObject.Find(name);
// A null object, which Find gives for a missing or inactive one, counts as hidden.
static string Shown (GameObject o) => o != null && o.activeSelf ? "shown" : "hidden";
static string On (Behaviour b) => b.enabled ? "on" : "off";

// What the intro changes in the level just built.
static (string, Func<string>)[] LevelWatches () {
	GameObject[] images = GameObject.FindGameObjectsWithTag("image");
	Animator titleAnimation = Find("levelstart").GetComponent<Animator>();
	Camera2DFollow cam = Find("Main Camera").GetComponent<Camera2DFollow>();
	Behaviour[] control = { Find("Player").GetComponent<PlayerController>(), Find("story").GetComponent<Storyline>(), Find("canvas").GetComponent<LoadChapter>() };
	return new (string, Func<string>)[] {
		("runner", () => Find("runner") is not GameObject r ? "gone"
			: r.GetComponent<Animator>().GetFloat("Speed") > 0 ? "running"
			: (titleAnimation.enabled ? "stopped at the wall at " : "standing at ") + r.transform.position),
		("player", () => Shown(Find("player"))),
		("images", () => string.Join(", ", images.Select(i => $"{i.name} {Shown(i)}" + (i.GetComponent<Animator>().GetBool("zero") ? " zero" : "") + (i.GetComponent<Animator>().GetBool("one") ? " one" : "")))),
		("title", () => $"\"{Find("levelstart").GetComponent<Text>().text}\", animation {On(titleAnimation)}"),
		("camera", () => $"on {cam.whichplayer.name} at {cam.transform.position}, smoothTimeY {cam.smoothTimeY}"),
		("control", () => string.Join(", ", control.Select(b => $"{b.GetType().Name} {On(b)}"))),
		("saved language", () => PlayerPrefs.GetString("language")),
	};
}

// Runs frames until done or the time is up, printing each watched value when it changes.
static void Watch (float seconds, Func<bool> done, params (string label, Func<string> value)[] watches) {
	// Every slot starts null, so the first pass prints each watched value that is not null.
	var last = new string[watches.Length];
	float start = Time.time;
	while (true) {
		for (int i = 0; i < watches.Length; i++) {
			string value = watches[i].value();
			if (value != last[i])
				Console.WriteLine($"  {Time.time - start,5:0.00}s  {watches[i].label}: {last[i] = value}");
		}
		// This check comes after printing, so the last values still show. Subtracting half a step
		// absorbs float drift in Time.time: 3 seconds ends after 180 frames instead of risking a
		// 181st.
		if (done() || Time.time - start >= seconds - Host.step / 2)
			break;
		Host.Frame();
	}
}

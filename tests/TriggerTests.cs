/*
 * Builds a trigger holding an Instanced script with a prefab body, stands a visitor with a given
 * tag inside it and runs half a second. The tests then check that only a Player-tagged visitor
 * spawns a copy and removes the trigger.
 */
using UnityEngine;
using Xunit;

public class TriggerTests : NewDevice {
	/// <summary>A trigger at (4, 2) with a prefab to spawn, and an object with that tag standing in it.</summary>
	static void Enter (string tag) {
		var prefab = new GameObject("prefab") { tag = "spawn" };
		prefab.transform.position = new Vector3(0, -100, 0);
		var trigger = new GameObject("trigger");
		trigger.transform.position = new Vector3(4, 2, 0);
		trigger.AddComponent<Collider2D>().isTrigger = true;
		trigger.AddComponent<Instanced>().rb = prefab.AddComponent<Rigidbody2D>();
		var visitor = new GameObject("visitor") { tag = tag };
		// Half a unit from the trigger's centre is inside the unit box, so the first frame reports
		// the overlap.
		visitor.transform.position = new Vector3(4.5f, 2, 0);
		visitor.AddComponent<Collider2D>();
		Host.Run(0.5f);
	}

	[Fact]
	public void ThePlayerSpawnsOneCopy70AheadAndRemovesTheTrigger () {
		Enter("Player");
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("spawn");
		// These are the prefab and its copy; the copy comes second because it was created later.
		Assert.Equal(2, spawned.Length);
		// The copy's x of 74 is the trigger's 4 plus 70.
		Assert.Equal(new Vector3(74, 2, 5), spawned[1].transform.position);
		Assert.Equal(new Vector3(0, 206.7f, 0), spawned[1].transform.rotation.eulerAngles);
		Assert.NotNull(spawned[1].GetComponent<Rigidbody2D>());
		Assert.Null(GameObject.Find("trigger"));
	}

	[Fact]
	public void AnyOtherObjectSpawnsNothingAndLeavesTheTrigger () {
		Enter("Untagged");
		Assert.Single(GameObject.FindGameObjectsWithTag("spawn"));
		Assert.NotNull(GameObject.Find("trigger"));
	}
}

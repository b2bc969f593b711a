using UnityEngine;

public class Player_Control : MonoBehaviour {
	/// <summary>
	/// Set by the multiplayer menu; the level intro is skipped while it is true.
	/// </summary>
	public static bool multiplayer;
}

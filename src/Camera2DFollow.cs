using UnityEngine;

public class Camera2DFollow : MonoBehaviour {
	public GameObject whichplayer;
	/// <summary>
	/// 0 snaps the camera vertically to the target; a larger value makes the vertical move slower.
	/// </summary>
	public float smoothTimeY = 5;

	void Update ()  {
		if (whichplayer == null)
			return;
		Vector3 target = whichplayer.transform.position;
		float y = transform.position.y;
		y = smoothTimeY > 0 ? y + (target.y - y) * Time.deltaTime / smoothTimeY : target.y;
		transform.position = new Vector3(target.x, y, transform.position.z);
	}
}

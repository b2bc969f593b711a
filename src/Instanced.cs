/*
 * The first time the Player enters this trigger, it clones rb 70 units to the right at depth 5,
 * then self-destructs.
 */
using UnityEngine;

public class Instanced : MonoBehaviour {
	public Rigidbody2D rb;
	int inst;

	void OnTriggerEnter2D(Collider2D col)  {
		if (col.gameObject.tag == "Player" && inst == 0)  {
			Instantiate(rb, new Vector3(transform.position.x + 70, transform.position.y, 5), Quaternion.Euler(0, 206.7f, 0));
			inst += 1;
			Destroy(gameObject);
		}
	}
}

/*
 * Plays a one-time intro run when a single-player level loads, then hands control to the player.
 * Start disables the player's controller and, after 1.5 s, run releases this object so Update
 * pushes it right each frame. Hitting the object named "wall" stops it, and Update then swaps in
 * img[0]. Three seconds later, delete applies the language and level label and retargets the
 * camera. After a further 3 s, playerscript re-enables input and chapter loading. Once the static
 * lvanim is true, and in multiplayer, Start skips the run and just enables LoadChapter and the
 * intro images.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;

public class LevelAnimation : MonoBehaviour {
	public GameObject player, cam, ig, img2, playscript, story, loadchapter;
	public int speed = 3000;
	public Animator anim;
	public Rigidbody2D rb;
	/// <summary>
	/// holding blocks the push; reachedWall is a one-shot flag that Update consumes.
	/// </summary>
	bool holding, reachedWall, isGrounded;
	public GameObject[] img;
	/// <summary>
	/// Static, so it stays true across later loads of this component and selects the skip branch.
	/// </summary>
	public static bool lvanim;
	LanguageManager languageManager;
	public Text LevelStart;

	void Start ()  {
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		img = GameObject.FindGameObjectsWithTag("image");
		
		loadchapter = GameObject.FindWithTag("canvas");

		if (Player_Control.multiplayer == false) {
			if (lvanim == false) {
				cam = GameObject.FindWithTag("MainCamera");
				
				// Input stays off until playerscript, about 6 s after the wall is hit.
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().enabled = false;
				
				rb = GetComponent<Rigidbody2D>();
				anim = GetComponent<Animator>();
				
				img[1].SetActive(false);
				img[0].SetActive(false);

				holding = true;

				// The character holds still for 1.5 s before the run starts.
				Invoke("run", 1.5f);

				lvanim = true;

				LevelStart = GameObject.Find("levelstart").GetComponent<Text>();
			}
			else {
				loadchapter.GetComponent<LoadChapter>().enabled = true;

				holding = true;

				anim = GetComponent<Animator>();
				
				img[1].SetActive(true);
				img[1].GetComponent<Animator>().SetBool("one", true);
				img[0].GetComponent<Animator>().SetBool("one", true);

				// Later loads need no runner, so it is removed almost at once.
				Destroy(gameObject, 0.1f);
			}
		}
		else  {
			loadchapter.GetComponent<LoadChapter>().enabled = true;

			holding = true;

			anim = GetComponent<Animator>();

			img[1].SetActive(true);
			img[1].GetComponent<Animator>().SetBool("one", true);
			img[0].GetComponent<Animator>().SetBool("one", true);
		}
	}

	void run ()  {
		holding = false;
	}
	
	void Update ()  {
		// Grounded is forced true every frame, so the animator never shows a fall.
		isGrounded = true;
		anim.SetBool("IsGrounded", isGrounded);

		if (holding == false)  {
			// Scaling by frame time keeps the push even, e.g. 3000 × 0.0167 ≈ 50 per frame at 60
			// fps.
			rb.AddForce(new Vector2(speed * Time.deltaTime, 0));
			anim.SetFloat("Speed", 0.2f);
		}
		else if (reachedWall == true)  {
			player.SetActive(false);
			anim.SetFloat("Speed", 0);
			
			img[0].SetActive(true);
			img[0].GetComponent<Animator>().SetBool("zero", true);
			
			Invoke("delete", 3);
			
			reachedWall = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D col)  {
		if (col.gameObject.name == "wall")  {
			holding = true;
			reachedWall = true;
			// LevelStart is only assigned on the first-intro path, which is the only path where
			// this object moves.
			LevelStart.GetComponent<Animator>().enabled = true;
		}
	}

	void delete ()  {
		languageManager = LanguageManager.Instance;
		
		SmartCultureInfo deviceCulture = languageManager.GetDeviceCultureIfSupported();

		// An empty stored language means no choice has been saved yet.
		if (PlayerPrefs.GetString("language") == string.Empty) {
			// The device language is used only if it is one of these twelve codes; otherwise
			// English is saved and applied.
			if (deviceCulture != null && (deviceCulture.languageCode == "en"
			    ||
			    deviceCulture.languageCode == "nl"
			    ||
			    deviceCulture.languageCode == "fr"
			    ||
			    deviceCulture.languageCode == "de"
			    ||
			    deviceCulture.languageCode == "it"
			    ||
			    deviceCulture.languageCode == "pt"
			    ||
			    deviceCulture.languageCode == "es"
			    ||
			    deviceCulture.languageCode == "ar"
			    ||
			    deviceCulture.languageCode == "zh-CHS"
			    ||
			    deviceCulture.languageCode == "ja"
			    ||
			    deviceCulture.languageCode == "ko"
			    ||
			    deviceCulture.languageCode == "ru")) {
				languageManager.ChangeLanguage(deviceCulture);
				PlayerPrefs.SetString("language", deviceCulture.languageCode);
				PlayerPrefs.Save();
			}
			else  {
				PlayerPrefs.SetString("language", "en");
				PlayerPrefs.Save();
				languageManager.ChangeLanguage(PlayerPrefs.GetString("language"));
			}
		}
		else
			languageManager.ChangeLanguage(PlayerPrefs.GetString("language"));

		// With build index 3, this shows the localized "level" text followed by " 3".
		LevelStart.text = languageManager.GetTextValue("level") + " " + SceneManager.GetActiveScene().buildIndex;
		
		cam.GetComponent<Camera2DFollow>().whichplayer = GameObject.FindWithTag("Follower");
		
		img[0].GetComponent<Animator>().SetBool("zero", false);
		img[0].GetComponent<Animator>().SetBool("one", true);
		// Zero vertical smoothing snaps the camera onto the new target until cameravalue restores
		// 5 after 0.5 s.
		cam.GetComponent<Camera2DFollow>().smoothTimeY = 0;
		Invoke("cameravalue", 0.5f);
		
		Invoke("playerscript", 3);
		
		// Four seconds is later than both pending Invokes, so they fire before the object is gone.
		Destroy(gameObject, 4);
	}
	
	void playerscript ()  {
		// story is optional; levels without one skip the Storyline.
		if (story != null) {
			story.GetComponent<Storyline>().enabled = true;
		}
		
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().enabled = true;
		
		loadchapter.GetComponent<LoadChapter>().enabled = true;
	}
	
	void cameravalue ()  {
		cam.GetComponent<Camera2DFollow>().smoothTimeY = 5;
	}
}

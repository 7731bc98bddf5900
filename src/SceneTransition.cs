/*
 * Loads the scene named in goToScene when the player enters this trigger, after a half-second fade
 * to dark. Caves is the one gated destination: it fades and loads only when the player holds both
 * rune flags, and otherwise entering does nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour {

	//Scene Changer
	public enum SceneChange {TAVERN, SWAMP, CAVES, RUINS};
	public string goToScene;
	private GameObject player;
	private Image overlay;
	private bool fade;

	void Awake() {
		player = GameObject.Find("Player");
		overlay = GameObject.Find("CameraOverlay").GetComponent<Image>();
		fade = false;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(fade) {
			fadeOut();
		}
	}

	//MOVE TO ANOTHER SCENE
	void ChangeToScene(string toScene)
	{
		player.GetComponent<PlayerController>().changeScene(toScene);
	}


	//Trigger Section for Scene Change
	void OnTriggerEnter2D(Collider2D other) {
		if (other.CompareTag ("Player")) {
			StartCoroutine(fadeDelay());
		}		
	}

	IEnumerator fadeDelay() {
		if(goToScene != "Caves") {
			fade = true;
		}
		if(goToScene == "Caves" && player.GetComponent<PlayerController>().rune1 && player.GetComponent<PlayerController>().rune2) {
			fade = true;
		}
		// The wait gives the fade time to show before loading; the rune flags are checked again
		// afterward.
		yield return new WaitForSeconds(0.5f);
		if(goToScene != "Caves") {
			ChangeToScene(goToScene);
		}
		if (goToScene == "Caves" && player.GetComponent<PlayerController>().rune1 && player.GetComponent<PlayerController>().rune2) {
			ChangeToScene (goToScene);
		}
	}
	
	void fadeOut() {
		// Each frame lowers red, green and blue and raises alpha by 0.15/2.55, about 0.059 (15 of
		// 255); from alpha 0 the overlay is opaque after about 17 frames.
		overlay.color = new Color(overlay.color.r-(.15f/2.55f), overlay.color.g-(.15f/2.55f), overlay.color.b-(.15f/2.55f), overlay.color.a+(.15f/2.55f));
		Debug.Log(overlay.color);
	}


}

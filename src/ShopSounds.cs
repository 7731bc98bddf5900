using UnityEngine;

public class ShopSounds : MonoBehaviour {
    private AudioSource shopBellSound;
    	// Use this for initialization
	void Awake () {
        shopBellSound = GameObject.Find("Sound_ShopBell").GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The bell rings each time the player enters the shop trigger.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Player")) {
        shopBellSound.Play(); //SOUND
        }
    }
}

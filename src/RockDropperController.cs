/*
 * Spawns falling rocks near the player: each frame the dropper follows the player's x while
 * keeping its own height, and DropRock instantiates the rock prefab at a random horizontal offset,
 * chooses a sprite from that offset, and gives it a downward velocity and lifetime through
 * BulletScript.
 */
using UnityEngine;

public class RockDropperController : MonoBehaviour {
    private Transform playerTransform;
	public GameObject rockPrefab;
    public Sprite rock1Sprite;
    public Sprite rock2Sprite;
    public Sprite rock3Sprite;
    private AudioSource rocknoise;

    float minRand;
    float maxRand;
    float speed;
    float lifetime;

    void Awake() {
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        rocknoise = GameObject.Find("Sound_RockDrop").GetComponent<AudioSource>();
        minRand = -10;
        maxRand = 10;
        speed = 5;
        lifetime = 20;
    }

    void Update () {
        transform.position = new Vector3(playerTransform.position.x, transform.position.y, transform.position.z);
    }

	//BOMBS FROM SKY
	public void DropRock() {
        rocknoise.Play();
        Debug.Log("Dropping Rock");
        // Float Random.Range includes both ends, so offsets lie in [-10, 10]. Below -3 gives
        // rock1, -3 to 3 rock2, above 3 rock3; an offset of 5 gives rock3.
        float randWidth = Random.Range(minRand, maxRand);
        Vector3 rockPos = new Vector3 (transform.position.x + randWidth, transform.position.y, transform.position.z);
        GameObject rockObj = Instantiate(rockPrefab, rockPos, transform.rotation); //new ROCK!
        if(randWidth < -3) {
            rockObj.GetComponent<SpriteRenderer>().sprite = rock1Sprite;
        }
        if (randWidth >= -3 && randWidth <= 3) {
            rockObj.GetComponent<SpriteRenderer>().sprite = rock2Sprite;
        }
        if (randWidth > 3) {
            rockObj.GetComponent<SpriteRenderer>().sprite = rock3Sprite;
        }
        // Straight down at 5 units per second, with a lifetime of 20.
        rockObj.GetComponent<BulletScript>().setVelocity(Vector2.down * speed);
        rockObj.GetComponent<BulletScript>().setLifeTime(lifetime);

    }
}

/*
 * Makes a pickup remember whether it was collected. Awake removes the object if the game
 * controller reports its id, or, for a RuneStone1 tag, if the player already holds that rune.
 * addToTaken records a collection either as an id with the game controller or as a rune flag on
 * the player.
 */
using UnityEngine;

public class TreasureController : MonoBehaviour
{
	public int id;

    private GameControllerScript gameController;
    private PlayerController playerControl;
    private AudioSource goldClink;

    private string tag;

	// Use this for initialization
	void Awake ()
    {
        // The tag is read once here; both Awake and addToTaken branch on this cached value.
        tag = gameObject.tag;

        playerControl = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        goldClink = GameObject.Find("Sound_GoldClink").GetComponent<AudioSource>();

        //If treasure id exist in taken array, destroy
        if (tag != "RuneStone1" && tag != "RuneStone2" && gameController.CheckTreasureList(id))
        {
            Destroy(this.gameObject);
        }

        if (tag == "RuneStone1" && playerControl.rune1)
        {
            Destroy(this.gameObject);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void addToTaken()
    {
        // The two rune tags never reach the id list; they are stored only as player flags.
        if (tag != "RuneStone1" && tag != "RuneStone2")
        {
            gameController.UpdateTreasureList(id);
            goldClink.Play();
        }
        else
        {
            if (tag == "RuneStone1")
            {
                playerControl.rune1 = true;
            }
            if (tag == "RuneStone2")
            {
                playerControl.rune2 = true;
            }
        }
        
    }

}

/*
 * Holds a harvestable body with a sprite and a quality string that its spawner may set. When the
 * player presses Harvest while overlapping it, it spawns meat of the same quality and destroys
 * itself.
 */
using UnityEngine;

public class CorpseScript : MonoBehaviour
{
    string quality;
    Sprite sprite;
    SpriteRenderer spriteRenderer;
    CircleCollider2D collider;

    public GameObject meatPrefab;

    void Awake()
    {
        collider = GetComponent<CircleCollider2D>();
        sprite = GetComponent<SpriteRenderer>().sprite;
        // This default stands unless the spawner calls setQuality, as ChickenScript does right
        // after Instantiate.
        quality = "bad";
    }
    
    // Start is called before the first frame update
    void Start()
    {
        if (quality == "bad")
        {

        }
        if (quality == "good")
        {

        }
        if (quality == "great")
        {

        }
    }

    // Update is called once per frame
    void Update()
    {  
        // The sprite is reapplied each frame, so one given through setSprite after Awake still
        // shows.
        GetComponent<SpriteRenderer>().sprite = sprite;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (Input.GetButtonDown("Harvest"))
            {
                Debug.Log("Harvested!");
                SpawnMeat();
                Destroy(this.gameObject);
            }
        }
    }

    void SpawnMeat()
    {
        GameObject Meat = Instantiate(meatPrefab, this.transform.position, this.transform.rotation);
        // Any quality other than these three names leaves the meat's quality unset.
        switch (quality)
        {
            case "bad":
                Meat.GetComponent<MeatScript>().setQuality("bad");
                break;
            case "good":
                Meat.GetComponent<MeatScript>().setQuality("good");
                break;
            case "great":
                Meat.GetComponent<MeatScript>().setQuality("great");
                break;
        }
    }

    public void setSprite(Sprite set)
    {
        sprite = set;
    }

    public Sprite getSprite()
    {
        return sprite;
    }

    public void setQuality(string set)
    {
        quality = set;
    }

    public string getQuality()
    {
        return quality;
    }
}

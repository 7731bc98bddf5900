using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A meat item whose quality string sets its sprite and its sale price when it touches the meat
/// table.
/// </summary>
public class MeatScript : MonoBehaviour
{
    // Quality is used to later determine selling and sprite value.
    private string quality;

    // Sets the possible sprites that the Meat Script will allot
    public Sprite badSprite;
    public Sprite goodSprite;
    public Sprite greatSprite;
    private Sprite sprite;

    // Sets the Script's graphical update tools
    private SpriteRenderer spriteRenderer;

    // Sets the script's components
    private BoxCollider2D collider;
    private Transform transform;

    // Sets the script's updated accompaniments
    private Transform playerTransform;
    private PlayerController playerControl;
    private GameControllerScript gameControl;

    // Sounds effects
    private AudioSource GoldSound;

    // Temporary variables established for better access to player traits/starting phase
    private float playerWidth;
    private bool carried;
    private bool carryBlocked;
    private bool dropping;

    // Value for each quality - not to be changed during execution
    private static int BAD_VALUE;
    private static int GOOD_VALUE;
    private static int GREAT_VALUE;

    void Awake()
    {
        transform = GetComponent<Transform>();
        gameControl = GameObject.Find("GameController").GetComponent<GameControllerScript>();
        playerControl = GameObject.Find("Player").GetComponent<PlayerController>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        sprite = GetComponent<SpriteRenderer>().sprite;
        GoldSound = GameObject.Find("Sound_GoldClink").GetComponent<AudioSource>();
        // Quality defaults to "bad"; setQuality must be called before Start for the sprite to
        // match another quality.
        quality = "bad";
        dropping = false;
        BAD_VALUE = 5;
        GOOD_VALUE = 10;
        GREAT_VALUE = 25;
    }

    void Start()
    {
        // Sprite updates to match respective quality
        if (quality == "bad")
        {
            spriteRenderer.sprite = badSprite;
        }

        if (quality == "good")
        {
            spriteRenderer.sprite = goodSprite;
        }

        if (quality == "great")
        {
            spriteRenderer.sprite = greatSprite;
        }
    }

    void Update()
    {

    }

    void FixedUpdate()
    {

    }

    // This code is spawned on trigger, not collision - different processes
    void OnTriggerStay2D(Collider2D other)
    {
        // Meat auto-sells when brought to table as long as the player is not carrying anything
        // Shorthand: if our meat is at the table && the player is not carrying, we can sell.
        if (other.CompareTag("MeatTable") && !playerControl.carrying)
        {
            if (quality == "bad")
            {
                playerControl.changeGold(BAD_VALUE);
            }
            if (quality == "good")
            {
                playerControl.changeGold(GOOD_VALUE);
            }
            if (quality == "great")
            {
                playerControl.changeGold(GREAT_VALUE);
            }
            GoldSound.Play();
            Destroy(this.gameObject);
        }

    }

    // Setter/Getter methods - required for accessing critical info for shipping
    public void setSprite(Sprite set)
    {
        // Stores the value only; the renderer is not changed.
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

/*
 * Runs the shop and rune display. Each frame, Update checks whether the shopkeeper's circle
 * collider touches the player's box collider and slides the store panel toward x = 0 (open) or
 * back toward the x it had at Awake (closed). Seven buttons spend gold through PlayerController:
 * the first three buy and then re-equip weapons, and the other four buy repeatable upgrades.
 * UpdateButtonText rewrites the labels from the player's ownership and equipped weapon. Rune
 * markers turn opaque white once the player reports holding each rune.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

    private GameObject shopKeeper;
    private GameObject player;
    private PlayerController playerController;
    private GameControllerScript gameController;

    private GameObject storePanel;
    private RectTransform storePanelTransform;
    private bool shopping; // is the player shopping, which controls storePanel animation

    private AudioSource metalShingSound;
    private AudioSource upgradeSound;

    private Vector2 openPosition;
    /// <summary>
    /// Units added to or taken from the panel's anchored x on each Update call, not scaled by frame
    /// time.
    /// </summary>
    private int menuSpeed;
    /// <summary>
    /// Closed x, taken from the panel's placement in the scene, so moving the panel in the editor
    /// changes where it hides.
    /// </summary>
    private float restPositionX;

    private Button storeButton1;
    private Button storeButton2;
    private Button storeButton3;
    private Button storeButton4;
    private Button storeButton5;
    private Button storeButton6;
    private Button storeButton7;


    private Image storeImage1;
    private Image storeImage2;
    private Image storeImage3;
    private Image storeImage4;
    private Image storeImage5;
    private Image storeImage6;
    private Image storeImage7;

    private Text buttonText1;
    private Text buttonText2;
    private Text buttonText3;
    private Text buttonText4;
    private Text buttonText5;
    private Text buttonText6;
    private Text buttonText7;

    private int item1Cost;
    private int item2Cost;
    private int item3Cost;
    private int item4Cost;
    private int item5Cost;
    private int item6Cost;
    private int item7Cost;

    private Image rune1Marker;
    private Image rune2Marker;

    /// <summary>
    /// Added to max stamina on each Button4 purchase.
    /// </summary>
    private double staminaIncrement;

    /// <summary>
    /// Added to stamina recovery on each Button7 purchase.
    /// </summary>
    private int staminaRecIncrement;

    void Awake()
    {
        shopKeeper = GameObject.FindGameObjectWithTag("ShopKeeper");
        player = GameObject.Find("Player");

        playerController = player.GetComponent<PlayerController>();

        gameController = GameObject.Find("GameController").GetComponent<GameControllerScript>();
        metalShingSound = GameObject.Find("Sound_MetalShing").GetComponent<AudioSource>();
        upgradeSound = GameObject.Find("Sound_Upgrade").GetComponent<AudioSource>();

        storePanel = GameObject.Find("Shop_Prefab");
        storePanelTransform = storePanel.GetComponent<RectTransform>();

        // GameObject.Find returns only active objects, so these buttons, texts and images must be
        // active when Awake runs or the GetComponent call fails on null.
        storeButton1 = GameObject.Find("StoreButton1").GetComponent<Button>();
        storeButton2 = GameObject.Find("StoreButton2").GetComponent<Button>();
        storeButton3 = GameObject.Find("StoreButton3").GetComponent<Button>();
        storeButton4 = GameObject.Find("StoreButton4").GetComponent<Button>();
        storeButton5 = GameObject.Find("StoreButton5").GetComponent<Button>();
        storeButton6 = GameObject.Find("StoreButton6").GetComponent<Button>();
        storeButton7 = GameObject.Find("StoreButton7").GetComponent<Button>();

        // Each button's click invokes its matching handler below; the handlers are wired here, not
        // in the inspector.
        storeButton1.onClick.AddListener(Button1Click);
        storeButton2.onClick.AddListener(Button2Click);
        storeButton3.onClick.AddListener(Button3Click);
        storeButton4.onClick.AddListener(Button4Click);
        storeButton5.onClick.AddListener(Button5Click);
        storeButton6.onClick.AddListener(Button6Click);
        storeButton7.onClick.AddListener(Button7Click);

        buttonText1 = GameObject.Find("ButtonText1").GetComponent<Text>();
        buttonText2 = GameObject.Find("ButtonText2").GetComponent<Text>();
        buttonText3 = GameObject.Find("ButtonText3").GetComponent<Text>();
        buttonText4 = GameObject.Find("ButtonText4").GetComponent<Text>();
        buttonText5 = GameObject.Find("ButtonText5").GetComponent<Text>();
        buttonText6 = GameObject.Find("ButtonText6").GetComponent<Text>();
        buttonText7 = GameObject.Find("ButtonText7").GetComponent<Text>();

        storeImage1 = GameObject.Find("StoreImage1").GetComponent<Image>();
        storeImage2 = GameObject.Find("StoreImage2").GetComponent<Image>();
        storeImage3 = GameObject.Find("StoreImage3").GetComponent<Image>();
        storeImage4 = GameObject.Find("StoreImage4").GetComponent<Image>();
        storeImage5 = GameObject.Find("StoreImage5").GetComponent<Image>();
        storeImage6 = GameObject.Find("StoreImage6").GetComponent<Image>();
        storeImage7 = GameObject.Find("StoreImage7").GetComponent<Image>();

        rune1Marker = GameObject.Find("Rune1Marker").GetComponent<Image>();
        rune2Marker = GameObject.Find("Rune2Marker").GetComponent<Image>();

        // Prices in gold, used both for the affordability checks and in the labels written by
        // UpdateButtonText.
        item1Cost = 30;
        item2Cost = 60;
        item3Cost = 100;
        item4Cost = 10;
        item5Cost = 50;
        item6Cost = 30;
        item7Cost = 25;

        //Opened position when store is visible
        openPosition = new Vector2(0, storePanelTransform.anchoredPosition.y);
        menuSpeed = 40;

        shopping = false;

        restPositionX = storePanelTransform.anchoredPosition.x;

        staminaIncrement = 20;
        staminaRecIncrement = 5;

        // Runs last because it needs the button texts and item costs assigned above.
        UpdateButtonText();
    }

    void Start()
    {

    }

    // Update: check if the player is touching shopkeeper, slide open or close the store panel
    void Update()
    {
        //StorePanel Animation

        if (shopKeeper != null)
        {
            // Re-evaluated every frame, so stepping away from the shopkeeper starts the closing
            // slide on the next frame.
            shopping = shopKeeper.GetComponent<CircleCollider2D>().IsTouching(player.GetComponent<BoxCollider2D>());
        }

        if (shopping == true)
        {
            // Opening moves 40 units per frame. From a rest x of 300 the panel reaches 20 after
            // seven frames, then -20, and the block below snaps it to 0 in that same frame.
            if (storePanelTransform.anchoredPosition.x > 0)
            {
                Debug.Log("Store Panel Extended");
                storePanelTransform.anchoredPosition = new Vector2(storePanelTransform.anchoredPosition.x - menuSpeed, storePanelTransform.anchoredPosition.y);
            }
        }


        if (shopping == true)
        {
            // Clamps any overshoot past 0 so the open panel always rests exactly at x = 0.
            if (storePanelTransform.anchoredPosition.x <= 0)
            {
                storePanelTransform.anchoredPosition = new Vector2(0, storePanelTransform.anchoredPosition.y);
            }
        }


        if (shopping == false)
        {
            // Closing adds 40 while x is below rest, with no clamp. From 0 with a rest of 300 it
            // goes 280 then 320 and stops at 320.
            if (storePanelTransform.anchoredPosition.x < restPositionX)
            {
                storePanelTransform.anchoredPosition = new Vector2(storePanelTransform.anchoredPosition.x + menuSpeed, storePanelTransform.anchoredPosition.y);
            }
        }

        //Runestone Get Check
        if (playerController.getRune1())
        {
            // Set each frame while the rune is held; nothing here ever dims the marker again.
            rune1Marker.color = new Color(1, 1, 1, 1);
        }

        if (playerController.getRune2())
        {
            rune2Marker.color = new Color(1, 1, 1, 1);
        }
    }

    //BUtton On Click Methods
    public void Button1Click()
    {
        Debug.Log("Button 1 Clicked");
        // First purchase needs at least 30 gold and an unowned sword: it equips, charges and marks
        // ownership. Once owned, a click re-equips for free. With 25 gold and no sword, nothing
        // happens.
        if (playerController.getGold() >= item1Cost && playerController.getWeapon1Bought() == false)
        {
            playerController.setWeapon("SWORD");
            playerController.changeGold(-item1Cost);
            playerController.setWeapon1Bought(true);
            metalShingSound.Play();
            UpdateButtonText();
        }
        else if (playerController.getWeapon1Bought() == true)
        {
            playerController.setWeapon("SWORD");
            metalShingSound.Play();
            UpdateButtonText();
        }

        else
        { }
    }

    public void Button2Click()
    {
        Debug.Log("Button 2 Clicked");

        // Same flow as Button1 for the axe at 60 gold.
        if (playerController.getGold() >= item2Cost && playerController.getWeapon2Bought() == false)
        {
            playerController.setWeapon("AXE");
            playerController.changeGold(-item2Cost);
            playerController.setWeapon2Bought(true);
            metalShingSound.Play();
            UpdateButtonText();
        }
        else if (playerController.getWeapon2Bought() == true)
        {
            playerController.setWeapon("AXE");
            metalShingSound.Play();
            UpdateButtonText();
        }     
        else
        { }
    }

    public void Button3Click()
    {
        Debug.Log("Button 3 Clicked");

        // Same flow as Button1 for the spear at 100 gold.
        if (playerController.getGold() >= item3Cost && playerController.getWeapon3Bought() == false)
        {
            playerController.setWeapon("SPEAR");
            playerController.changeGold(-item3Cost);
            playerController.setWeapon3Bought(true);
            metalShingSound.Play();
            UpdateButtonText();
        }
        else if (playerController.getWeapon3Bought() == true)
        {
            playerController.setWeapon("SPEAR");
            metalShingSound.Play();
            UpdateButtonText();
        }
        else
        { } 
    }

    public void Button4Click()
    {
        Debug.Log("Button 4 Clicked");

        // Has no ownership flag, so it can be bought repeatedly. Max stamina is raised before the
        // refill, so stamina fills to the new maximum. Example: a max of 100 becomes 120 and
        // stamina is set to 120.
        if (playerController.getGold() >= item4Cost)
        {
            playerController.changeMaxStamina(staminaIncrement);
            playerController.setStamina(playerController.getMaxStamina());
            playerController.changeGold(-item4Cost);
            upgradeSound.Play();
        } else
            { }
    }

    public void Button5Click()
    {
        Debug.Log("Button 5 Clicked");

        if (playerController.getGold() >= item5Cost)
        {
            // Raises max health by 1, then refills health to that new maximum; repeatable like
            // Button4.
            playerController.changeMaxHealth(1);
            playerController.setHealth(playerController.getMaxHealth());
            playerController.changeGold(-item5Cost);
            upgradeSound.Play();
        }
        else
        { }
    }

    public void Button6Click()
    {
        Debug.Log("Button 6 Clicked");

        if (playerController.getGold() >= item6Cost)
        {
            // Each purchase grows the inventory limit by 1; repeatable.
            playerController.changeInventoryMaxSize(1);
            playerController.changeGold(-item6Cost);
            upgradeSound.Play();
        }
        else
        { }
    }

    public void Button7Click()
    {
        Debug.Log("Button 7 Clicked");

        if (playerController.getGold() >= item7Cost)
        {
            // Each purchase adds 5 to stamina recovery; repeatable.
            playerController.changeStamRecovery(staminaRecIncrement);
            playerController.changeGold(-item7Cost);
            upgradeSound.Play();
        }
        else
        { }
    }

    /// <summary>
    /// Called only after weapon clicks and in Awake, since labels 4 to 7 never change apart from
    /// their fixed prices.
    /// </summary>
    private void UpdateButtonText()
    {
        if (playerController.getWeapon1Bought() == true)
        {
            buttonText1.text = "Equip";
        } else
        {
            buttonText1.text = "Sword: " + item1Cost + "g";
        }

        if (playerController.getWeapon2Bought() == true)
        {
            buttonText2.text = "Equip";
        }
        else
        {
            buttonText2.text = "Axe: " + item2Cost + "g";
        }

        if (playerController.getWeapon3Bought() == true)
        {
            buttonText3.text = "Equip";
        }
        else
        {
            buttonText3.text = "BroomSpear: " + item3Cost + "g";
        }

        // These overrides must run after the owned and price labels above. Example: sword and axe
        // owned, axe equipped gives "Equip", "Equipped", "BroomSpear: 100g".
        if (playerController.getWeapon() == PlayerController.WeaponType.SWORD)
        {
            buttonText1.text = "Equipped";
        }

        if (playerController.getWeapon() == PlayerController.WeaponType.AXE)
        {
            buttonText2.text = "Equipped";
        }

        if (playerController.getWeapon() == PlayerController.WeaponType.SPEAR)
        {
            buttonText3.text = "Equipped";
        }

        buttonText4.text = "Stam UP: " + item4Cost + "g";
        buttonText5.text = "HP UP: " + item5Cost + "g";
        buttonText6.text = "INV UP: " + item6Cost + "g";
        buttonText7.text = "Stam Rec UP: " + item7Cost + "g";

        // Reapplied on every call to size the longer label of button 7.
        buttonText7.fontSize = 12;
    }

}

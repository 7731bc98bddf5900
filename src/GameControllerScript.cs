/*
 * Keeps one HUD and scene controller alive across scene loads: the first instance survives with
 * DontDestroyOnLoad and clears PlayerPrefs, and later copies destroy themselves. On each scene
 * load it moves the player to the entrance named after the previous scene and re-finds the new
 * scene's UI objects. It then rebuilds the heart and inventory icons and tints the camera overlay
 * with matching music, fading in from opaque black. Each frame, Update reads the PlayerController
 * to resize the stamina and cooldown bars and rewrite the gold, day and time texts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{
    private Camera mainCamera;

	// Audio
    private AudioSource TownMusic, EerieMusic, Swamp1Music, Swamp2Music;

	// Colors
    private Color red, yellow, invisible;

	// Fade
    bool fadeStart;
    /// <summary>
    /// fade* hold the overlay color during the fade and orig* hold the target tint;
    /// InitializeValues resets fade* before each UpdateOverlay.
    /// </summary>
    float fadeInTime, fadeSpeed;
    float origR, origG, origB, origA, fadeR, fadeG, fadeB, fadeA;

	private int meatValue;
	private GameObject playerObject;
	private PlayerController playerScript;
    private GameObject healthContainer;
	public GameObject heartPrefab;
	public GameObject inventoryItemPrefab;
    private GameObject goldCount;
    private Text goldText;
    private Text dayText;
    private Text timerText;
    private GameObject inventoryPanel;
    private List<GameObject> playerInventory;

    private RectTransform staminaBar;
    private Image staminaBarImage;
    private Vector2 staminaBarMaxWidth;
    private double playerStamina;
    private RectTransform cooldownBar;
    private Image cooldownBarImage;
    private Vector2 cooldownBarMaxWidth;
    private float playerCooldown;
    private Image cameraOverlay;

    /// <summary>
    /// Layout in UI units: hearts start 20 in and 20 down, each taking 70 width plus a gap of 20.
    /// </summary>
    private float heartOffset;
	private float heartSeparation;
	private float heartWidth;

    /// <summary>
    /// Name of the scene last loaded; it is null before the first load, so no entrance branch
    /// matches then.
    /// </summary>
    string prevScene;

    /// <summary>
    /// Treasure ids taken during this run; it is created only in Awake and endDay does not clear
    /// it.
    /// </summary>
    private List<int> TakenTreasureList;
    
	void Awake()
	{
		// The count includes this object, so 1 means this is the first controller; a copy arriving
		// with a later scene sees 2 and removes itself at once.
		if (GameObject.FindGameObjectsWithTag("GameController").Length == 1)
		{
			DontDestroyOnLoad(this);
			InitializeValues();
            // Clears enemy kill flags left from earlier sessions.
            PlayerPrefs.DeleteAll();
            TakenTreasureList = new List<int>();
		} else
        {
			DestroyImmediate(this.gameObject);
		}
	}

	// Use this for initialization
	void Start()
	{
		UpdateHealthBar();
	}

	// Update is called once per frame
	void Update()
	{
		UpdateStaminaBar();
        UpdateCooldownBar();
		UpdateGoldCount();
        UpdateDayCount();
        UpdateTimer();

		if (fadeStart)
			fadeIn();

	}

	public void UpdateHealthBar()
	{
		// Fetched again on every call so the hearts reflect the current Player object.
		playerScript = playerObject.GetComponent<PlayerController>();
		//Destroy all old hearts
		GameObject[] hearts = GameObject.FindGameObjectsWithTag("HealthPoint");
		// All old heart icons are removed first, so repeated calls never stack hearts.
		for (int i = 0; i < hearts.Length; i++)
		{
			Destroy(hearts[i]);
		}

		Debug.Log(playerScript.getHealth());

		//Add a heart for each health point
		for (int i = 0; i < playerScript.getHealth(); i++)
		{
			GameObject newHeart = Instantiate(heartPrefab, healthContainer.transform.position, healthContainer.transform.rotation);
			newHeart.transform.SetParent(healthContainer.transform);
			// With offset 20 and a step of 90, three hearts sit at x = 20, 110 and 200, all at y =
			// -20.
			newHeart.GetComponent<RectTransform>().anchoredPosition = new Vector2(heartOffset + (i * (heartSeparation + heartWidth)), -heartOffset);
		}
	}

	//Register LevelFinsiedLoading Func
	void OnEnable()
	{
		//Tell our 'OnLevelFinishedLoading' function to start listening for a scene change
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	//un-Register LevelFinsiedLoading Func
	void OnDisable()
	{
		//Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled. Remember to always have an unsubscription for every delegate you subscribe to!
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene toScene, LoadSceneMode mode)
	{
        Debug.Log("Switching Scene To: " + toScene.name);
        Debug.Log("From: " + prevScene);
        // The new scene brings its own Canvas and camera, so the link is made again on every load.
        GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // When the player's endingday flag is set, the player always goes to PlayerSpawn, whatever
        // the previous scene was.
        if (playerScript.endingday == false)
        {
            // Reloading the same scene, or arriving from a scene not listed below, leaves the
            // player's position unchanged.
            if (prevScene != SceneManager.GetActiveScene().name)
            {
                if (prevScene == "Town")
                {
                    // Arriving from Town looks for Entrance_FromTown in the new scene and falls
                    // back to PlayerSpawn when it is missing.
                    if (GameObject.Find("Entrance_FromTown") != null)
                        playerObject.transform.position = GameObject.Find("Entrance_FromTown").GetComponent<Transform>().position;
                    else
                        playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
                }
                else if (prevScene == "TavernScene")
                {
                    if (GameObject.Find("Entrance_FromTavern") != null)
                        playerObject.transform.position = GameObject.Find("Entrance_FromTavern").GetComponent<Transform>().position;
                    else
                        playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
                }
                else if (prevScene == "Swamp")
                {
                    if (GameObject.Find("Entrance_FromSwamp") != null)
                        playerObject.transform.position = GameObject.Find("Entrance_FromSwamp").GetComponent<Transform>().position;
                    else
                        playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
                }
                else if (prevScene == "SwampEast")
                {
                    if (GameObject.Find("Entrance_FromSwampEast") != null)
                        playerObject.transform.position = GameObject.Find("Entrance_FromSwampEast").GetComponent<Transform>().position;
                    else
                        playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
                }
                else if (prevScene == "Caves")
                {
                    if (GameObject.Find("Entrance_FromCaves") != null)
                        playerObject.transform.position = GameObject.Find("Entrance_FromCaves").GetComponent<Transform>().position;
                    else
                        playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
                }
            }
        }
        else
            playerObject.transform.position = GameObject.Find("PlayerSpawn").GetComponent<Transform>().position;
        // Updated only after positioning, so the branches above compared against the scene just
        // left.
        prevScene = SceneManager.GetActiveScene().name;
        Debug.Log("New PrevScene is: " + prevScene);

        // InitializeValues runs first so the rebuilds below use the new scene's UI objects.
        InitializeValues();
		UpdateInventory();
		UpdateHealthBar();
		UpdateOverlay();
    }

    // Initialize Inventory
    public void UpdateInventory()
    {
        playerInventory = playerScript.getInventory();

        // Destory All
        GameObject[] icons = GameObject.FindGameObjectsWithTag("InventoryIcon");
        for (int i = 0; i < icons.Length; i++)
        {
            Destroy(icons[i]);
        }
        // Add back all
        if (playerInventory.Count != 0)
        {
            Debug.Log("Adding to Inventory UI");
            for (int i = 0; i < playerInventory.Count; i++)
            {
                GameObject newIcon = Instantiate(inventoryItemPrefab, inventoryPanel.transform.position, inventoryPanel.transform.rotation);
                newIcon.transform.SetParent(inventoryPanel.transform);
                // Icons sit at x = 10 + 75·i and y = -10, so the third one is at x = 160.
                newIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2((heartOffset/2) + (i * (75)), -heartOffset/2);
                // Every inventory object must carry a SpriteRenderer; its sprite becomes the icon.
                newIcon.GetComponent<Image>().sprite = playerInventory[i].GetComponent<SpriteRenderer>().sprite;
            }
        }
        else
        {
        }
    }
    public void UpdateTreasureList(int treasureId)
    {
        // Duplicates are stored again; CheckTreasureList only asks whether an id is present.
        TakenTreasureList.Add(treasureId);
    }
    public bool CheckTreasureList(int treasureId)
    {
        // Linear scan; returns true on the first match.
        foreach(int id in TakenTreasureList)
        {
            if (id == treasureId)
                return true;
        }
        return false;
    }

    void UpdateMusic(string areaName)
    {
        // Boss music is paused as well, so entering any area stops it.
        GameObject.Find("Sound_BossMusic").GetComponent<AudioSource>().Pause();
        TownMusic.Pause();
        EerieMusic.Pause();
        Swamp1Music.Pause();
        Swamp2Music.Pause();
        // An area name other than these four leaves every track paused.
        if (areaName == "Town")
            TownMusic.Play();
        if (areaName == "Caves")
            EerieMusic.Play();
        if (areaName == "Swamp1")
            Swamp1Music.Play();
        if (areaName == "Swamp2")
            Swamp2Music.Play();
    }

	public void UpdateOverlay()
	{
        Color myCol = new Color();
        float cameraTransparency = 1;
        switch (SceneManager.GetActiveScene().name)
        {
            case "Town":
                // Town's tint is orange at alpha 55/255; the tavern uses alpha 0, so the fade ends
                // with the overlay fully clear.
                myCol = new Color(1, 101/255f, 26/255f);
                cameraTransparency = 55/255f;    
                myCol.a = cameraTransparency;
                cameraOverlay.color = myCol;
                UpdateMusic("Town");
                break;
            case "TavernScene":
                myCol = new Color(1, 1, 1);
                cameraTransparency = 0;
                myCol.a = cameraTransparency;
                cameraOverlay.color = myCol;
                UpdateMusic("Town");
                break;
            case "Swamp":
                myCol = new Color(1, 48/255f, 96/255f);
                cameraTransparency = 37/255f;
                myCol.a = cameraTransparency;
                cameraOverlay.color = myCol;
                UpdateMusic("Swamp1");
                break;
            case "SwampEast":
                myCol = new Color(0, 0, 178/255f);
                cameraTransparency = 50/255f;
                myCol.a = cameraTransparency;
                cameraOverlay.color = myCol;
                UpdateMusic("Swamp2");
                break;
            case "Caves":
                myCol = new Color(0, 74/255f, 128/255f);
                cameraTransparency = 70/255f;
                myCol.a = cameraTransparency;
                cameraOverlay.color = myCol;
                UpdateMusic("Caves");
                break;
        }
        // A scene not listed keeps the default color and transparency 1 and does not change the
        // music.
        origR = myCol.r;
        origG = myCol.g;
        origB = myCol.b;
        origA = cameraTransparency;
        fadeStart = true;
    }
    void fadeIn()
    {
        // Each frame moves RGB up and alpha down by 15/255; Town needs 17 frames for red to reach
        // 1, and alpha stops at 45/255 after 14 frames.
        if (fadeR < origR)
            fadeR += 15 / 255f;
        if (fadeG < origG)
            fadeG += 15 / 255f;
        if (fadeB < origB)
            fadeB += 15 / 255f;
        if (fadeA > origA)
            fadeA -= 15 / 255f;

        // The steps overshoot a target that is not a multiple of 15/255, so the last frame ends on
        // the area's tint.
        if (fadeR >= origR && fadeG >= origG && fadeB >= origB && fadeA <= origA)
        {
            fadeStart = false;
            fadeR = origR;
            fadeG = origG;
            fadeB = origB;
            fadeA = origA;
        }
        cameraOverlay.color = new Color(fadeR, fadeG, fadeB, fadeA);
    }

	public void UpdateStaminaBar()
	{
        playerStamina = playerScript.getStamina();
        // Bar width is proportional to stamina over max stamina; half stamina gives half the full
        // width.
        float per = map((float)playerStamina, 0f, (float)playerScript.getMaxStamina(), 0f, staminaBarMaxWidth.x);
		// Red signals that the current stamina cannot pay for a roll.
		if (playerStamina < playerScript.getRollCost())
		{
			staminaBarImage.color = red;
		}
		else
		{
			staminaBarImage.color = yellow;
		}
        if (staminaBar != null)
            staminaBar.sizeDelta = new Vector2(per, staminaBar.sizeDelta.y);
	}

    public void UpdateCooldownBar()
    {
        playerCooldown = playerScript.getCooldown();
        float per = map(playerCooldown, 0f, playerScript.getAtkSpeed() , 0f, cooldownBarMaxWidth.x);
        // A cooldown at or above attack speed means the weapon is ready, so the bar is hidden.
        if (playerCooldown >= playerScript.getAtkSpeed())
        {
            cooldownBarImage.color = invisible;
        }
        else
        {
            cooldownBarImage.color = yellow;
        }
        cooldownBar.sizeDelta = new Vector2(per, cooldownBar.sizeDelta.y);
    }

    private void InitializeValues()
    {
        red = new Color(255, 0, 0);
        yellow = new Color(255, 255, 0);
        invisible = new Color(255, 255, 255, 0);

        // Fade
        fadeR = 0;
        fadeG = 0;
        fadeB = 0;
        // Alpha 1 with RGB 0 makes each fade start from an opaque black overlay.
        fadeA = 1;

        playerObject = GameObject.Find("Player");
        playerScript = playerObject.GetComponent<PlayerController>();

        TownMusic = GameObject.Find("Sound_TownMusic").GetComponent<AudioSource>();
        EerieMusic = GameObject.Find("Sound_EerieMusic").GetComponent<AudioSource>();
        Swamp1Music = GameObject.Find("Sound_Swamp1Music").GetComponent<AudioSource>();
        Swamp2Music = GameObject.Find("Sound_Swamp2Music").GetComponent<AudioSource>();

        healthContainer = GameObject.Find("HealthContainer");
        goldCount = GameObject.Find("GoldCount");
		goldText = goldCount.GetComponent<Text>();
        dayText = GameObject.Find("DayCount").GetComponent<Text>();
        timerText = GameObject.Find("Timer").GetComponent<Text>();

        staminaBar = GameObject.Find("StaminaBar").GetComponent<RectTransform>();
        // Full widths are read from the freshly loaded bars; the update methods scale against
        // them.
        staminaBarMaxWidth = new Vector2(staminaBar.sizeDelta.x, staminaBar.sizeDelta.y);
        playerStamina = playerScript.getStamina();
        cooldownBar = GameObject.Find("WeaponCooldown").GetComponent<RectTransform>();
        cooldownBarMaxWidth = new Vector2(cooldownBar.sizeDelta.x, cooldownBar.sizeDelta.y);
        playerCooldown = playerScript.getCooldown();


        cameraOverlay = GameObject.Find("CameraOverlay").GetComponent<Image>();
        playerObject = GameObject.Find("Player");
		healthContainer = GameObject.Find("HealthContainer");
        staminaBarImage = GameObject.Find("StaminaBar").GetComponent<Image>();
        cooldownBarImage = GameObject.Find("WeaponCooldown").GetComponent<Image>();
		// These fix the heart spacing used by UpdateHealthBar and half the offset used for
		// inventory icons.
		heartOffset = 20f;
		heartSeparation = 20;
		heartWidth = 70;
		Debug.Log(playerScript.getHealth());
		inventoryPanel = GameObject.Find("InventoryPanel_Prefab");

        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        

        // Redraws hearts and gold at once so the new scene's HUD is filled before the next Update.
        UpdateHealthBar();
		UpdateGoldCount();
    }

	public void UpdateGoldCount()
	{
		// Shows the plain gold number with no label.
		goldText.text = "" + playerScript.getGold();
	}

    public void UpdateDayCount()
    {
        dayText.text = "Day: " + playerScript.getDay();
    }
    public void UpdateTimer()
    {
        timerText.text = "Time: " + playerScript.getCurrTime();
    }

	public void endDay()
    {
        // Deleting all PlayerPrefs removes every enemy kill flag, so killed enemies appear again
        // on the next day.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("TavernScene");
    }

	public void setMeatValue(int value)
	{
		this.meatValue = value;
	}

	public float map(float s, float a1, float a2, float b1, float b2)
	{
		// Linear remap of s from the range [a1, a2] onto [b1, b2]; both bar methods map a value in
		// [0, max] onto [0, full width].
		return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
	}
    IEnumerator fadeDelay()
    {
        yield return new WaitForSeconds(0.5f);
    }
}

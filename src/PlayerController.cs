/*
 * Drives the player character: Update reads button presses to start attacks, rolls, harvesting and
 * drops, and chooses one animation from a priority of state flags, while FixedUpdate turns axis
 * input into physics forces. Timed states (attack window, roll, incapacitation, invulnerability,
 * the day clock) run as coroutines that set a flag, wait, and clear it, and Update and FixedUpdate
 * read those flags. Health, stamina, gold, weapon, inventory and day are kept here and reached by
 * other objects through the get, set and change methods. Health and inventory changes are pushed
 * to the game controller's UI. When health or time reaches zero, the day ends, both are refilled
 * and the day counter advances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{

    public float speed;
	public float atkSpeed;
	public float rollSpeed;
	/// <summary>
	/// Public, but InitializeValues overwrites it with 0.3 seconds, so a value set in the Inspector
	/// does not survive Awake.
	/// </summary>
	public float rollDelay;
    public enum WeaponType {PAN, SWORD, AXE, SPEAR};
    /// <summary>
    /// Selects the hitbox shape, damage, attack speed and animation set; changed at runtime through
    /// setWeapon.
    /// </summary>
    [SerializeField]
    private WeaponType weapon;
    
	//SoundObjects
	private AudioSource dodgeSound;
    private AudioSource swingSound;
    private AudioSource gruntSound;
    private AudioSource harvestSound;
    private AudioSource meatDropSound;
    private AudioSource runeNoise;
    private AudioSource pantSound;
    
    //Weapon Sprites
    public Sprite PANSPRITE;
    public Sprite SWORDSPRITE;
    public Sprite AXESPRITE;
    public Sprite SPEARSPRITE;

    //Shortcuts to Game Objects
    private GameObject camera;
	public CameraController cameraController;
	private GameObject gameController;
	private GameControllerScript gameControllerScript;
    /// <summary>
    /// Per-weapon tuning shared by every instance; assigned in InitializeValues and read in
    /// UpdateAttackSize.
    /// </summary>
    private static int PANDAMAGE;
    private static int SWORDDAMAGE;
    private static int AXEDAMAGE;
    private static int SPEARDAMAGE;
    private static float PANSPEED;
    private static float SWORDSPEED;
    private static float AXESPEED;
    private static float SPEARSPEED;
    private static int GOLDBAGAMOUNT;
    private static int ROLLCOST;
    //Player
    private GameObject carriedItem;
	private List<GameObject> inventory;
	private int inventoryMaxSize;
	private bool weapon1Bought;
	private bool weapon2Bought;
	private bool weapon3Bought;
	private bool attacking;
	private bool rolling;
	private bool rollBlocked;
	private bool dealingDamage;
	private bool tired;
	public bool carrying;
	private bool dropping;
	public bool rune1;
	public bool rune2;
	/// <summary>
	/// Seconds counted up toward atkSpeed while attacking; Attack resets it to 0 after the damage
	/// window, and setAtkSpeed jumps it straight to atkSpeed.
	/// </summary>
	private float cooldownTime;
	private bool incapacitated;
	private float incapTime;
	private bool invulnerable;
	private float invulnerableTime;
	public bool endingday;
	public bool harvesting;
	public GameObject attackAreaObject;
	private Transform attackAreaTransform;
    private BoxCollider2D attackAreaCollider;
    private SpriteRenderer attackAreaSpriteRenderer;
    private Vector3 originalAttackAreaScale;
    private float playerWidth;
	private int health;
	public int maxHealth;
	private int attackDamage;
	private int gold;
	private double maxStamina;
	private double stamina;
	private int recoveryRate;
	private int day;
	private int currTime;
	private int maxTime;
	private bool moving;
	/// <summary>
	/// Created once in InitializeValues and started in Start, so a single day clock runs for the
	/// life of this persistent object.
	/// </summary>
	private IEnumerator countdown;
	private IEnumerator startMove;

	//Rigidbody
	private Rigidbody2D rb2d;
	private Transform transform;
	private SpriteRenderer spriteRenderer;

	//Animation
	private Animator animator;
	private string idleAnimation;
    private string walkAnimation;
	private string attackAnimation;
	private string tiredAnimation;
	private string injureAnimation;
	private string dashAnimation;
	private string carryAnimation;

	private float scale;

	//FACINGS
	private int currFacing;

	//Movement (see FixedUpdate())
	private float horizontalMovement;
	private float verticalMovement;
	private Vector2 velocity;


	/// <summary>
	/// The count includes this object, so a player kept from an earlier scene makes it 2 and the
	/// new copy destroys itself, carrying the old state across scenes.
	/// </summary>
	void Awake ()
	{
		//Only spawn if there are no Player objects.
		if (GameObject.FindGameObjectsWithTag ("Player").Length == 1) {
			InitializeValues ();
            PlayerPrefs.DeleteAll();
		}
		//Else destroy this object.
		else {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
        changeGold(0);
        StartCoroutine(countdown);
    }

	void Update ()
	{

		// day starts at 1 and endDay adds one, so the game-over scene loads once the tenth day has
		// ended.
		if (day >= 11) {
			SceneManager.LoadScene ("GameOverMovie");
		}


		if (!incapacitated) {

			//Attack
			if (Input.GetButtonDown ("Attack") && !attacking && !carrying) {

				UpdateAttackSize (weapon);
				cameraController.ScreenShake (0.05f);
				attacking = true;

				StartCoroutine (Attack (atkSpeed));
			}

			//Roll
			if(Input.GetButtonDown("Roll") && stamina > 0) {
				rolling = true;
			}

			if (Input.GetButtonDown ("Harvest")) {
				harvesting = true;
			}

			//Drop Item
			if(Input.GetButtonDown("Drop")) {
				dropItem();
            }
            
		}

		//Regenerate Stamina
		if (stamina < maxStamina) {
			stamina += Time.deltaTime * recoveryRate; //Refill Stamina
            Debug.Log("Recovering Stamina");
		}

		//Update Cooldown
		if (attacking) {
			UpdateCooldown ();
		}

		bool playMoveAnimation = false;

		//Process which animations to play
		if (incapacitated) {
			animator.Play (tiredAnimation);
		} else if (invulnerable) {
			animator.Play (injureAnimation);
		} else if (rollBlocked) {
			animator.Play (dashAnimation);
		} else {

			if (attacking) {
				// While cooldownTime equals atkSpeed (set just before each swing by setAtkSpeed)
				// the attack clip is forced; walk or idle returns only after the clip has finished
				// and the cooldown is counting again.
				if (!AnimatorIsPlaying (attackAnimation) && cooldownTime < getAtkSpeed ()) {
					playMoveAnimation = true;
				} else {
					playMoveAnimation = false;
					animator.Play (attackAnimation); //Plays attack animation if the attack animation hasn't finished playing (even if it's in over cooldown).
				}
			} else {
				playMoveAnimation = true;
			}

			if (playMoveAnimation) {
				if (velocity.x != 0f || velocity.y != 0f) {
					animator.Play (walkAnimation);
				} else if (velocity.x == 0f || velocity.y == 0f) {
					animator.Play (idleAnimation);
				}
			}


		}

		CheckDead ();

	}
    

	void FixedUpdate ()
	{

		//Update Facing Direction
		if (!incapacitated) {
			UpdateFacing ();
			Move ();
		}

		// Cleared every physics step, so a true value lasts only until the next FixedUpdate.
		endingday = false;
	}

	void Move ()
	{
		//Amount parallel to the x and y axis
		horizontalMovement = Input.GetAxisRaw ("Horizontal");
		verticalMovement = Input.GetAxisRaw ("Vertical");

		//Setting up velocity vector
		velocity = new Vector2 (horizontalMovement, verticalMovement);

		//Normalizing (reducing to length of 1) while maintaining direction
		Vector2 normalizedVelocity = velocity.normalized;

		//Rolling
		if (rolling && !rollBlocked) {
			if (normalizedVelocity.x != 0 || normalizedVelocity.y != 0) {
				StartCoroutine (Roll (rollDelay));

				//SOUND
				dodgeSound.Play();

				normalizedVelocity *= rollSpeed;
			}
		}
		rolling = false;

		//If Player is Attacking, Don't move
		if (AnimatorIsPlaying(attackAnimation)) {

		} else {
			// Inside FixedUpdate Time.deltaTime is the fixed step, so the push per step stays
			// constant.
			rb2d.AddForce (normalizedVelocity * speed * Time.deltaTime);   //keys * speed (for framerate independence) * time
		}
	}

	void UpdateFacing ()
	{
		// Only horizontal input changes facing; without it the last facing is kept. flipX true for
		// right means the unflipped art faces left.
		if (Input.GetAxis ("Horizontal") > 0) {
			currFacing = 1; //Right
			spriteRenderer.flipX = true;
		} else if (Input.GetAxis ("Horizontal") < 0) {
			currFacing = 3; //Left
			spriteRenderer.flipX = false;
		}

		UpdateAttackArea ();
	}

	public void endDay ()
	{
        DontDestroyOnLoad(this);
         
        

        // Refilling health and time keeps CheckDead from firing again on the next frame.
        health = maxHealth;
        currTime = maxTime;
		// Orthographic size is half the view height, so the view is reset to 16 units tall.
		cameraController.gameObject.GetComponent<Camera> ().orthographicSize = 8;
		day++;
        gameControllerScript.endDay();
        
    }

	public void changeScene(string toScene) {
		SceneManager.LoadScene (toScene);
	}

	void CheckDead ()
	{
		//Dead if No Time/Health
		if (health <= 0 || currTime <= 0) {
			// The inventory is replaced before dropItem so that dropItem only releases a carried
			// item; backpack contents are discarded, not dropped. Gold then falls by 10, clamped
			// at 0 by changeGold.
			inventory = new List<GameObject>();
			gameControllerScript.UpdateInventory ();
			dropItem ();
			changeGold (-10);
			endDay ();
		}
	}

	void UpdateAttackArea ()
	{
		// UpdateFacing only sets 1 or 3, so the side cases are the ones reached from it. With
		// playerWidth 2 facing right, the area sits at (x+2, y+1) and a carried item at (x+0.5,
		// y+3).
		switch (currFacing) {
		case 0:
			attackAreaTransform.position = new Vector3(transform.position.x, transform.position.y + playerWidth, 0);
			break;
		case 1:
			attackAreaTransform.position = new Vector3(transform.position.x + playerWidth, transform.position.y + playerWidth / 2, 0);
			if (carrying) {
				carriedItem.transform.position = new Vector3 (transform.position.x + playerWidth * 0.25f, transform.position.y + playerWidth * 1.5f, transform.position.z);
			}
			break;
		case 2:
			attackAreaTransform.position = new Vector3(transform.position.x, transform.position.y - playerWidth, 0);
			break;
		case 3:
			attackAreaTransform.position = new Vector3(transform.position.x - playerWidth, transform.position.y + playerWidth / 2, 0);
			if (carrying) {
				carriedItem.transform.position = new Vector3 (transform.position.x - playerWidth * 0.25f, transform.position.y + playerWidth * 1.5f, transform.position.z);
			}
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Scales from the scale saved at startup, so repeated calls don't compound. It also resets
    /// attackDamage to the weapon's base, replacing any changeAttackDamage adjustment, and sets
    /// atkSpeed, which fills the cooldown. SPEAR: 2.5 times as wide, half as tall, damage 3, speed
    /// 0.7.
    /// </summary>
    void UpdateAttackSize(WeaponType newWeapon) {
        if(newWeapon == WeaponType.PAN) {
            attackAreaTransform.localScale = new Vector3(originalAttackAreaScale.x * 0.65f, originalAttackAreaScale.y * 1.5f, originalAttackAreaScale.z);
            setAttackDamage(PANDAMAGE);
            setAtkSpeed(PANSPEED);
        }
        if (newWeapon == WeaponType.SWORD) {
            attackAreaTransform.localScale = new Vector3(originalAttackAreaScale.x * 1.8f, originalAttackAreaScale.y * 0.5f, originalAttackAreaScale.z);
            setAttackDamage(SWORDDAMAGE);
            setAtkSpeed(SWORDSPEED);
        }
        if (newWeapon == WeaponType.AXE) {
            attackAreaTransform.localScale = new Vector3(originalAttackAreaScale.x * 1f, originalAttackAreaScale.y * 1.5f, originalAttackAreaScale.z);
            setAttackDamage(AXEDAMAGE);
            setAtkSpeed(AXESPEED);
        }
        if (newWeapon == WeaponType.SPEAR) {
            attackAreaTransform.localScale = new Vector3(originalAttackAreaScale.x * 2.5f, originalAttackAreaScale.y * 0.5f, originalAttackAreaScale.z);
            setAttackDamage(SPEARDAMAGE);
            setAtkSpeed(SPEARSPEED);
        }
        setAnimations();
    }

	void UpdateCooldown ()
	{
		// Stops counting once the cooldown reaches atkSpeed.
		if (cooldownTime < getAtkSpeed ()) {
			cooldownTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// For a pan swing: 0.25 s of damage, then 0.6 s more before attacking clears, so a new swing
	/// can start 0.85 s after the last.
	/// </summary>
	IEnumerator Attack (float delay)
	{
		//1) Set flags
		dealingDamage = true;

        //SOUND
       
        swingSound.Play();

        //2) Wait till animation is playing
        yield return new WaitForSeconds (0.25f);

		//3) Make invisible to show no longer dealing damage
		attackAreaSpriteRenderer.color = new Color (0, 0, 0, 0);
		dealingDamage = false;

		//5) Reset Cooldown
		cooldownTime = 0;

		//4) Wait until 'delay' has passed; not dealing damage, allowed to attack again
		yield return new WaitForSeconds (delay);

		//5) Other Misc.
		attacking = false;
	}

	/// <summary>
	/// Each roll costs 32: from 100 stamina goes 68, 36, 4, and a fourth roll (allowed since 4 &gt;
	/// 0) gives -28, clamped to 0, with panting and a one second incapacitation.
	/// </summary>
	IEnumerator Roll (float delay)
	{
		//Block movement
		rollBlocked = true;

		changeStamina (-ROLLCOST);
		if (getStamina () <= 0) {

			stamina = 0;

			pantSound.Play (); //SOUND

            //Incapacitate until stamina is filled.
            StartCoroutine(Incapacitated(incapTime));
        }

		//Wait until 'delay' has passed; allowed to move
		yield return new WaitForSeconds (delay);
		rollBlocked = false;
	}

	IEnumerator CountDown () {
		// The loop runs while currTime is 0 or more, so the last step takes it to -1. This
		// enumerator is created in InitializeValues and started in Start.
		while (currTime >= 0) {
			// CheckDead resets currTime to maxTime as soon as it reaches 0, so in play the loop
			// keeps ticking from day to day; with maxTime 200 a day lasts about 200 seconds.
			yield return new WaitForSeconds (1.0f);
			currTime--;
        }
        
    }

	/// <summary>
	/// While set, Update ignores input and plays the tired clip, and FixedUpdate neither moves nor
	/// turns the player.
	/// </summary>
	IEnumerator Incapacitated(float duration)
	{
		incapacitated = true;
        
        yield return new WaitForSeconds (duration);
		incapacitated = false;
	}

	/* COLLISION CHECK */

    void OnTriggerStay2D(Collider2D other) {
		//There are two triggers to be aware of here: the trigger for the inventory and the attack trigger.
		//Inventory
		if (Input.GetButtonDown ("Harvest")) { //Picking up as Item tied with Harvest action to avoid auto-pickup.
				
			// GetButtonDown stays true for the whole frame, so one press can reach several
			// overlapping items.
			if (other.CompareTag ("Meat")) {
				if (!other.gameObject.activeInHierarchy) {
					return;
				}
				Debug.Log ("Tryin to pick up!");
				Debug.Log (Time.frameCount);
				// With the default backpack size of 1, the first meat goes in the backpack, a
				// second is carried in the arms, and a third is ignored until one is dropped.
				if (inventory.Count < inventoryMaxSize && !carrying) { //Picking up to Backpack
					Debug.Log ("Putting Item into Inventory");
					other.gameObject.SetActive (false);
					other.gameObject.transform.SetParent (this.transform);
					AddToInventory (other.gameObject);
				}
				else if (inventory.Count == inventoryMaxSize && !carrying){ //Picking up directly
					Debug.Log("Starting to Carrying with my arms");
					other.gameObject.transform.SetParent (this.transform);
					other.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName = "Foreground";
					other.gameObject.transform.position = new Vector3(this.transform.position.x+playerWidth *.2f, this.transform.position.y+playerWidth*1.5f,this.transform.position.z);
					carrying = true;
					// Carry clips replace the weapon's idle and walk; dropItem restores them
					// through setAnimations.
					idleAnimation = "Amos Idle Carry Fixed";
					walkAnimation = "Amos Carry";
					setCarriedItem(other.gameObject);
				}
			}

			if (other.CompareTag ("Corpse")) {

				harvestSound.Play(); //SOUND

				// Harvesting freezes the player for incapTime (1 s), using the same state as
				// exhaustion.
				StartCoroutine (Incapacitated(incapTime));
			}

			// A bag goes at the end of the frame: a second physics step in that frame finds it taken.
			if (other.CompareTag ("GoldBag") && !gameControllerScript.CheckTreasureList (other.GetComponent<TreasureController> ().id)) {
				changeGold(GOLDBAGAMOUNT);
				other.GetComponent<TreasureController> ().addToTaken ();
				Destroy (other.gameObject);
			}

			if (other.CompareTag ("Berry")) {
				// Restores health to the maximum rather than adding a fixed amount.
				setHealth(getMaxHealth());
				other.GetComponent<TreasureController> ().addToTaken ();
				Destroy (other.gameObject);
			}

			// Both rune flags are needed before SceneTransition lets the player into Caves.
			if (other.CompareTag ("RuneStone1")) {
				rune1 = true;
				other.GetComponent<TreasureController> ().addToTaken ();

				//SOUND
				runeNoise.Play();

				Destroy (other.gameObject);
			}
			if (other.CompareTag ("RuneStone2")) {

			    //SOUND
                runeNoise.Play();
				rune2 = true;
				other.GetComponent<TreasureController> ().addToTaken ();
				Destroy (other.gameObject);
			}
		}
	}

	/// <summary>
	/// Does nothing when the backpack is full, so callers check capacity first, as OnTriggerStay2D
	/// does.
	/// </summary>
	public void AddToInventory(GameObject item) {
		if (inventory.Count < inventoryMaxSize) {
            Debug.Log("Adding" + item);
            inventory.Add(item);
            gameControllerScript.UpdateInventory();
        }
	}

	/// <summary>
	/// Drops the oldest item (index 0) first, and nothing while carrying, so the arms are emptied
	/// before the backpack.
	/// </summary>
	public void RemoveFromInventory() {
		if(inventory.Count > 0 && !carrying) {
            LeaveOnGround(inventory[0]);
			inventory.RemoveAt(0);

		}
	}

	void dropItem() {
		// A carried item goes before the backpack, so one Drop press releases one item.
		if (carrying) {
			Debug.Log ("Dropping Carried Item");
			getCarriedItem ().GetComponent<Transform> ().SetParent (null);
			getCarriedItem ().GetComponent<Transform> ().position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
			setCarriedItem (null);

            meatDropSound.Play(); //SOUND
			carrying = false;
			setAnimations ();
			
		} else if (inventory.Count > 0) {
			Debug.Log ("Dropping Item From Inventory");
            RemoveFromInventory();
            
            meatDropSound.Play();    //SOUND
            gameControllerScript.UpdateInventory();
        }
	}

	void LeaveOnGround(GameObject item) {
        
		Debug.Log ("Leaving Object on Ground");
		// Reactivated and unparented so the item stands on its own at the player's position.
		item.SetActive (true);
		item.transform.SetParent (null);
		item.GetComponent<Transform> ().position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
		
	}

	/// <summary>
	/// State names must match states in the Animator; each weapon overwrites all six, including any
	/// carry clips set on pickup.
	/// </summary>
	void setAnimations() {
        if (getWeapon() == WeaponType.PAN) {
            idleAnimation = "Amos Idle";
            attackAnimation = "Amos Attack Ham";
            tiredAnimation = "Amos Tired Ham";
            walkAnimation = "Amos Walk Ham";
            injureAnimation = "Amos Injured Ham";
            dashAnimation = "ham roll";
        }
        if(getWeapon() == WeaponType.SWORD) {
            idleAnimation = "Amos Idle Sword";
            attackAnimation = "Amos Attack Sword";
            tiredAnimation = "Amos Tired Sword";
            walkAnimation = "Amos Walk Sword";
            injureAnimation = "Amos Injured Sword";
            dashAnimation = "sword roll";
        }
        if (getWeapon() == WeaponType.AXE) {
            idleAnimation = "Amos Idle Axe";
            attackAnimation = "Amos Attack Axe";
            tiredAnimation = "Amos Tired Axe";
            walkAnimation = "Amos Walk Axe";
            injureAnimation = "Amos Injured Axe";
            dashAnimation = "axe roll";
        }
        if (getWeapon() == WeaponType.SPEAR) {
            idleAnimation = "Amos Idle Broom";
            attackAnimation = "Amos Attack Spear";
            tiredAnimation = "Amos Tired Broom";
            walkAnimation = "Amos Walk Broom";
            injureAnimation = "Amos Injured Broom";
            dashAnimation = "broom roll";
        }
    }

	void InitializeValues ()
	{
        PlayerPrefs.DeleteAll();
        DontDestroyOnLoad(this);
        Debug.Log ("Max health is: " + maxHealth);
		// A maxHealth left at 0 becomes 5.
		if (maxHealth == 0) {
			maxHealth = 5;
		}

        //Base Constants
        maxStamina = 100;
		health = maxHealth;
        stamina = maxStamina;
		recoveryRate = 25;
		inventoryMaxSize = 1;
        inventory = new List<GameObject>();
        animator = this.GetComponent<Animator> ();
		maxTime = 200;
		currTime = maxTime;
		if (day < 1) {
			day = 1;
		}
		if (attackDamage <= 1) {
			attackDamage = 1;
		}

		// Calling CountDown only builds the enumerator; nothing runs until Start hands it to
		// StartCoroutine.
		countdown = CountDown ();

		endingday = false;


        //SOUND
        dodgeSound = GameObject.Find("Sound_Dodge").GetComponent<AudioSource>();
        swingSound = GameObject.Find("Sound_WeaponSwing").GetComponent<AudioSource>();
        gruntSound = GameObject.Find("Sound_AmosGrunt").GetComponent<AudioSource>();
        harvestSound = GameObject.Find("Sound_Harvest").GetComponent<AudioSource>();
        meatDropSound = GameObject.Find("Sound_MeatDrop").GetComponent<AudioSource>();
        runeNoise = GameObject.Find("Sound_RuneStone").GetComponent<AudioSource>();
        pantSound = GameObject.Find("Sound_Panting").GetComponent<AudioSource>(); 

        //GetComponents
        rb2d = GetComponent<Rigidbody2D> ();
		transform = GetComponent<Transform> ();
		spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = PANSPRITE;

		camera = GameObject.Find ("Main Camera");
		cameraController = camera.GetComponent<CameraController> ();

		//Initialize GameControllerGameObject
		gameController = GameObject.Find("GameController");
		gameControllerScript = gameController.GetComponent<GameControllerScript> ();	

		scale = transform.localScale.x;

		//Initialize Direction to be Left
		velocity = new Vector2(0f,0f);
		// Facing 3 is left, matching the unflipped sprite.
		currFacing = 3;

		//FLAGS
		attacking = false;
		rolling = false;
		rollBlocked = false;
		dealingDamage = false;
		dropping = false;
		incapacitated = false;
		incapTime = 1f;
		invulnerable = false;
		invulnerableTime = 1f;

		//GAME CONSTANTS
		rollDelay = 0.3f;
        PANDAMAGE = 1;
        SWORDDAMAGE = 2;
        AXEDAMAGE = 4;
        SPEARDAMAGE = 3;
        PANSPEED = 0.6f;
        SWORDSPEED = 0.7f;
        AXESPEED = 0.8f;
        SPEARSPEED = 0.7f;
        GOLDBAGAMOUNT = 10;
        ROLLCOST = 32;

		//Initialize Attack Area
		attackAreaTransform = attackAreaObject.GetComponent<Transform>();
		attackAreaCollider = attackAreaObject.GetComponent<BoxCollider2D> ();
		attackAreaSpriteRenderer = attackAreaObject.GetComponent<SpriteRenderer> ();
		// Saved once so UpdateAttackSize always scales from this base.
		originalAttackAreaScale = attackAreaTransform.localScale;

        //Animations
        playerWidth = 2;
        setAnimations();
    
    }

    public void StartInvulnerable() {
		StartCoroutine (InvulnTimer (invulnerableTime));
	}

	IEnumerator InvulnTimer(float time) {
		invulnerable = true;
		yield return new WaitForSeconds(time);
		invulnerable = false;
	}

	public bool getInvulnerable() {
		return invulnerable;
	}

	public bool getDealingDamage() {
		return dealingDamage;
	}

	public int getAttackDamage() {
		return attackDamage;
	}

	public void setAttackDamage (int input)
	{
		attackDamage = input;
	}

	public void changeAttackDamage (int change)
	{
		attackDamage += change;
	}

	public WeaponType getWeapon ()
	{
		return weapon;
	}
    
	/// <summary>
	/// Exact, case-sensitive names; any other string leaves weapon and sprite unchanged. Hitbox and
	/// damage follow at the next attack, when UpdateAttackSize runs.
	/// </summary>
	public void setWeapon (string input)
	{
        if (input == "PAN") {
            weapon = WeaponType.PAN;
            spriteRenderer.sprite = PANSPRITE;
        }
		if (input == "SWORD") {
			weapon = WeaponType.SWORD;
            spriteRenderer.sprite = SWORDSPRITE;
        }
		if (input == "AXE") {
			weapon = WeaponType.AXE;
            spriteRenderer.sprite = AXESPRITE;
        }
		if (input == "SPEAR") {
			weapon = WeaponType.SPEAR;
            spriteRenderer.sprite = SPEARSPRITE;
        }
		
		setAnimations ();
	}

	public float getPlayerWidth ()
	{
		return playerWidth;
	}

	public int getHealth ()
	{
		return health;
	}

	public void setHealth (int input)
	{
		health = input;
		gameControllerScript.UpdateHealthBar ();
	}

	/// <summary>
	/// Not clamped: health can rise above maxHealth or fall below 0, and CheckDead handles zero or
	/// less.
	/// </summary>
	public void changeHealth (int change)
	{

		if (change < 0) {
			gruntSound.Play (); //SOUND
        }
        health += change;
		gameControllerScript.UpdateHealthBar ();
	}

	public int getMaxHealth ()
	{
		return maxHealth;
	}

	public void setMaxHealth(int input) {
		maxHealth = input;
	}

	public void changeMaxHealth (int change)
	{
		maxHealth += change;
	}

	public void setMaxStamina (double input)
	{
		maxStamina = input;
	}

	public void changeMaxStamina (double change)
	{
		maxStamina += change;
	}

	public double getMaxStamina ()
	{
		return maxStamina;
	}

	public void setStamina (double input)
	{
		stamina = input;
	}

	public void changeStamina (double change)
	{
		stamina += change;
	}

	public double getStamina ()
	{
		return stamina;
	}

	public float getSpeed ()
	{
		return speed;
	}

	public void setSpeed (float input)
	{
		speed = input;
	}

	public float getAtkSpeed ()
	{
		return atkSpeed;
	}

	/// <summary>
	/// A full cooldown also makes Update force the attack clip at the start of a new swing.
	/// </summary>
	public void setAtkSpeed (float input)
	{
		atkSpeed = input;
		cooldownTime = atkSpeed; //Instantly Update CoolDown
	}

	public void changeSpeed (float change)
	{
		speed += change;
	}

	public int getGold ()
	{
		return gold;
	}

	/// <summary>
	/// Gold never goes below 0: 5 gold minus 10 leaves 0.
	/// </summary>
	public void changeGold (int change)
	{
		gold += change;
        if(gold < 0) {
            gold = 0;
        }
    }

	public int getCurrTime ()
	{
		return currTime;
	}

	public void setCurrTime (int input)
	{
		currTime = input;
	}

	public int getDay ()
	{
		return day;
	}

	public void changeDay (int change)
	{
		day += change;
	}

	public float getCooldown() {
		return cooldownTime;
	}

	public bool IsInventoryFull ()
	{
        return inventory.Count >= inventoryMaxSize;
	}

	public GameControllerScript getGameController ()
	{
		return gameControllerScript;
	}

    public int getRollCost() {
        return ROLLCOST;
    }
    /// <summary>
    /// Returns the live list, so callers change the inventory directly; CheckDead swaps in a new
    /// list, so a held reference can go stale.
    /// </summary>
    public List<GameObject> getInventory ()
	{
		return inventory;
	}

	public int getInventoryMaxSize ()
	{
		return inventoryMaxSize;
	}

	public void changeInventoryMaxSize (int change)
	{
		inventoryMaxSize += change;
	}

	public bool getDropping() {
		return dropping;
	}

	public GameObject getCarriedItem() {
		return carriedItem;
	}

	public void setCarriedItem(GameObject input) {
		carriedItem = input;
	}

	public int getStamRecovery() {
		return recoveryRate;
	}

	public void changeStamRecovery(int change) {
		recoveryRate += change;
	}

	public void setStamRecovery(int input) {
		recoveryRate = input;
	}

	public bool getWeapon1Bought() {
		return weapon1Bought;
	}

	public void setWeapon1Bought(bool change) {
		weapon1Bought = change;
	}

	public bool getWeapon2Bought() {
		return weapon2Bought;
	}

	public void setWeapon2Bought(bool change) {
		weapon2Bought = change;
	}

	public bool getWeapon3Bought() {
		return weapon3Bought;
	}

	public void setWeapon3Bought(bool change) {
		weapon3Bought = change;
	}

	public bool getRune1() {
		return rune1;
	}

	public bool getRune2() {
		return rune2;
	}

	/* ANIMATION CHECKERS */
	bool AnimatorIsPlaying(){
		// normalizedTime below 1 means layer 0's current state has not finished its first
		// play-through; a looping state passes 1 after one cycle.
		return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1;
	}

	/// <summary>
	/// True only while the named state is current on layer 0 and still in its first play-through.
	/// </summary>
	bool AnimatorIsPlaying(string stateName){
		return AnimatorIsPlaying() && animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
	}
}

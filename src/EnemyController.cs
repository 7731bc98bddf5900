/*
 * Drives one enemy. On Awake it reads a scene-and-id kill flag from PlayerPrefs, picks stats from
 * the difficulty tier and the creature kind, and caches the player and the health-bar children.
 * Each Update checks for death and redraws the health bar once the enemy is damaged. It then sets
 * direction: bloatflies shoot while the player is in range, goblins chase the player or flee when
 * low, bosses head back to their runestone spot, and the rest wander in two-second random legs.
 * FixedUpdate alone moves the enemy along direction, so every behaviour works by rewriting that
 * one vector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnemyController : MonoBehaviour
{
	public int id; // change in unity gui
	private string playerPrefsString;
	public GameObject bulletPrefab;
	public GameObject corpsePrefab;
	public Sprite corpseSprite;
	private AudioSource enemyStabSound, enemyGruntSound;

	private Animator anim;
	[SerializeField]
	private CreatureType creatureType;
	private string animPrefix;

	public enum CreatureType
	{
		BLOATFLY = 0,
		GOBLIN = 1
	}
	[SerializeField]
	private MonsterType monsterType;
	public enum MonsterType
	{
		EASY = 0,
		MEDIUM = 1,
		HARD = 2,
        BOSS = 3
	}

	private int health;
	/// <summary>
	/// Set once at the end of Awake to the starting health; being a double, maxHealth/4 in Update
	/// gives a fractional threshold instead of integer division.
	/// </summary>
	private double maxHealth;
	private float fireDelay;
	private bool fireBlocked;
	/// <summary>
	/// Length in seconds of the damage-immune window that OnTriggerStay2D starts after each hit.
	/// </summary>
	private float invulnerabilityTimer;
	private bool invulnerable;

	private bool tracking;
	/// <summary>
	/// Multiplies the unit away-from-player vector in HitByPlayer, so knockback moves a bloatfly at
	/// 2 × speed 1 = 2 units/s and a goblin at 1 × speed 3 = 3 units/s.
	/// </summary>
	private int knockbackValue;
	private Rigidbody2D rb2d;
	private BoxCollider2D collider;
	private Transform transform;
	private SpriteRenderer spriteRenderer;
    private Transform runeTransform;

	public Sprite idleFrame;
	public Sprite aggroFrame;
	public Sprite damagedFrame;

	private Color typeColor;

	private bool moving;
	private IEnumerator startMove;
	private float speed;
	/// <summary>
	/// Movement input read by FixedUpdate; its length is not kept at 1, since wandering legs and
	/// knockback scale it.
	/// </summary>
	private Vector3 direction;
	private PlayerController playerController;
	private Transform target;
	public float distanceToDetect;

	private GameObject healthBarObject;
	private RectTransform healthBar;
	private Image healthBarImage;
	private Image healthBarBackground;
	private Vector2 healthBarMaxWidth;

	// Use this for initialization
	void Awake()
	{
        // The key combines scene name and id under its own prefix, so ids only need to be unique
        // among the enemies of one scene; two enemies sharing an id in a scene share one killed flag.
        playerPrefsString = SceneManager.GetActiveScene().name + "/Enemy/" + id;
        // Destroy if taken
        if (PlayerPrefs.GetInt(playerPrefsString) != 0)
		{
            // Destroy only takes effect at the end of the frame, so the rest of Awake still runs
            // for an enemy that was already killed.
            Destroy(this.gameObject);
		}

		// Set Value
		invulnerable = false;
		invulnerabilityTimer = 0.5f;

		// Find Components
		rb2d = GetComponent<Rigidbody2D>();
		collider = GetComponent<BoxCollider2D>();
		transform = GetComponent<Transform>();
		enemyStabSound = GameObject.Find("Sound_EnemyStabbed").GetComponent<AudioSource>();
		target = GameObject.Find("Player").GetComponent<Transform>();
		playerController = target.gameObject.GetComponent<PlayerController>();
		spriteRenderer = GetComponent<SpriteRenderer>();

		// Init Move Fields
		direction = new Vector3(1, 1, 0);
		moving = false;
		this.startMove = Move();
		speed = 1f;

		// Set Enemy Type specific Attributes
		if (monsterType == MonsterType.EASY)
		{
			// Across the tiers, health goes 2/4/6/10 and the pause between bloatfly shots drops
			// from 2.5 s to 1 s.
			health = 2;
			fireDelay = 2.5f;
			fireBlocked = false;
			typeColor = new Color(255, 255, 255);
			spriteRenderer.color = typeColor;
		}

		if (monsterType == MonsterType.MEDIUM)
		{
			health = 4;
			fireDelay = 2.0f;
			fireBlocked = false;
			typeColor = new Color(255, 0, 255);
			spriteRenderer.color = typeColor;
		}

		if (monsterType == MonsterType.HARD)
		{
			health = 6;
			fireDelay = 1.5f;
			fireBlocked = false;
			typeColor = new Color(255, 0, 0);
			spriteRenderer.color = typeColor;
		}

        if (monsterType == MonsterType.BOSS)
        {
            health = 10;
            fireDelay = 1f;
            fireBlocked = false;
            typeColor = new Color(80/255f, 0, 0);
            spriteRenderer.color = typeColor;
            // Bosses home toward this object; without it the boss's own transform is used, so the
            // distance test in Update is 0 and the boss never moves toward it.
            GameObject guardSpot = GameObject.Find("RunestoneGuardSpot");
            if (guardSpot != null)
                runeTransform = guardSpot.GetComponent<Transform>();
            if (runeTransform == null)
                runeTransform = transform;
        }

        // Set Creature Type specific Attributes
        if (creatureType == CreatureType.BLOATFLY)
		{
			// Bloatflies notice the player from 20% farther than the inspector value, for example
			// 5 becomes 6.
			distanceToDetect *= 1.2f;
			anim = this.gameObject.GetComponent<Animator>();
			knockbackValue = 2;
			enemyGruntSound = GameObject.Find("Sound_Buzzing").GetComponent<AudioSource>();
			animPrefix = "Bloatfly";
		}

		if (creatureType == CreatureType.GOBLIN)
		{
			// Goblins get double the tier health, for example HARD 6 becomes 12.
			health *= 2;
			maxHealth = health;
			anim = this.gameObject.GetComponent<Animator>();
			speed = 3f;
			knockbackValue = 1;
			enemyGruntSound = GameObject.Find("Sound_GoblinGrunt").GetComponent<AudioSource>();
			animPrefix = "Goblin";
		}

		// Recorded after both blocks, so a goblin's doubled health counts as full and the health
		// bar stays hidden until health drops below it.
		maxHealth = health;

		// Setup Healthbar
		healthBarObject = transform.GetChild(0).GetChild(1).gameObject;
		healthBar = healthBarObject.GetComponent<RectTransform>();
		healthBarImage = healthBarObject.GetComponent<Image>();
		healthBarBackground = transform.GetChild(0).GetChild(0).gameObject.GetComponent<Image>();
		// Full bar width, taken before any damage; UpdateHealthBar scales from it.
		healthBarMaxWidth = new Vector2(healthBar.sizeDelta.x, healthBar.sizeDelta.y);
		healthBarImage.color = Color.clear;
		healthBarBackground.color = Color.clear;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Check if dead
		CheckDead();

		// Update healthbar
		if (health < maxHealth)
			UpdateHealthBar();

		// Enable Tracking if player is within distance
		float distanceToPlayer = Vector3.Distance(transform.position, target.position);
		if (distanceToPlayer < distanceToDetect)
		{
			// While invulnerable, the _Hit animation started by Invulnerability is left playing.
			if (!invulnerable)
				anim.Play(animPrefix + "_Angry");

			// Fire Projectiles
			if (!fireBlocked && creatureType == CreatureType.BLOATFLY)
			{
				// Fire sets fireBlocked at once, so a bloatfly with fireDelay 2.5 shoots at most
				// once every 2.5 s while the player stays in range.
				StartCoroutine(Fire(fireDelay));
			}

			// Track the player if Goblin
			if (creatureType == CreatureType.GOBLIN)
			{
				tracking = true;
			}
		}
		else if (!invulnerable)
		{
			anim.Play(animPrefix + "_Neutral");

			// This branch runs only when not invulnerable, so a goblin knocked out of range keeps
			// tracking until its immune window ends.
			tracking = false;
		}

		// A new wander leg starts only after the last one ends; bosses never wander and instead
		// head for the guard spot whenever they are more than 2 units from it.
		if (!moving && !tracking && monsterType != MonsterType.BOSS)
			StartCoroutine(Move());
        else if(!moving && !tracking && monsterType == MonsterType.BOSS && Vector3.Distance(transform.position, runeTransform.position) > 2 )
        {
            TrackRunestone();
        }

        // Every enemy whose runeTransform was not set in Awake enters this once, on its first
        // Update; afterwards runeTransform points at the enemy itself.
        if (runeTransform == null)
        {
            runeTransform = this.transform;
            direction = new Vector3(0, 0, 0);
            StartCoroutine(Move());
        }

		if (tracking && !invulnerable)
		{
			// A MEDIUM goblin has health 8 and maxHealth 8, so it flees at health 2 or less; an
			// EASY goblin (4) flees only at 1.
			if (health <= maxHealth/4 || health == 1)
			{
				RunFromPlayer();
			}
			else
			{
				TrackPlayer();
			}
		}

		UpdateFacing();
	}

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so a chasing goblin moves 3 units
        // per second.
        transform.position += direction * Time.deltaTime * speed;
    }

	private void CheckDead()
	{
		// The flag is written before Destroy so Awake removes this enemy when the scene loads
		// again, until a PlayerPrefs.DeleteAll clears it.
		if (health <= 0)
		{
            PlayerPrefs.SetInt(playerPrefsString, 1);
			SpawnCorpse();
			Destroy(this.gameObject);
		}

	}

	private void UpdateFacing()
	{
		// A direction with x exactly 0 leaves the previous facing in place.
		if (direction.x > 0)
		{
			spriteRenderer.flipX = true;
		}
		else if (direction.x < 0)
		{
			spriteRenderer.flipX = false;
		}
	}

	private void SpawnCorpse()
	{
		GameObject corpse = Instantiate(corpsePrefab, this.transform.position, this.transform.rotation);
		corpse.GetComponent<CorpseScript>().setSprite(corpseSprite);
		corpse.transform.localScale = this.transform.localScale;
		if (creatureType == CreatureType.GOBLIN)
		{
			corpse.transform.localScale = corpse.transform.localScale * 1;
		}
		// EASY gives a "bad" corpse, MEDIUM "good", and HARD and BOSS both "great".
		switch (monsterType)
		{
			case (MonsterType.EASY):
				corpse.GetComponent<CorpseScript>().setQuality("bad");
				Debug.Log("Corpse Quality is: " + corpse.GetComponent<CorpseScript>().getQuality());
				break;
			case (MonsterType.MEDIUM):
				corpse.GetComponent<CorpseScript>().setQuality("good");
				Debug.Log("Corpse Quality is: " + corpse.GetComponent<CorpseScript>().getQuality());
				break;
			case (MonsterType.HARD):
				corpse.GetComponent<CorpseScript>().setQuality("great");
				Debug.Log("Corpse Quality is: " + corpse.GetComponent<CorpseScript>().getQuality());
				break;
            case (MonsterType.BOSS):
                corpse.GetComponent<CorpseScript>().setQuality("great");
                Debug.Log("Corpse Quality is: " + corpse.GetComponent<CorpseScript>().getQuality());
                break;
        }
	}

	private IEnumerator Move()
	{
		moving = true;
		// Each component is drawn on its own in [-1, 1], so a leg can be up to √2 times speed or
		// close to standing still.
		direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
		yield return new WaitForSeconds(2f);
		moving = false;
	}

	private void TrackPlayer()
	{         
        // Unit vector from the enemy toward the target.
        direction = -(transform.position - target.position).normalized;
    }

    private void TrackRunestone()
    { 
        direction = -(transform.position - runeTransform.position).normalized;
    }

	private void RunFromPlayer()
	{
		direction = (transform.position - target.position).normalized;
	}

	private void HitByPlayer()
	{
		this.enemyGruntSound.Play();
		// Knockback points away from the target and persists while invulnerable, because Update
		// skips chasing during that window.
		direction = (transform.position - target.position).normalized * knockbackValue;
	}

	private void UpdateHealthBar()
	{
		// For example, health 3 of maxHealth 6 with a 100-wide bar gives a width of 50.
		float per = map(health, 0f, (float)maxHealth, 0f, healthBarMaxWidth.x);
		healthBarImage.color = Color.red;
		healthBarBackground.color = Color.black;
		healthBar.sizeDelta = new Vector2(per, healthBar.sizeDelta.y);
	}

	private IEnumerator Fire(float delay)
	{
		// The flag is blocked before the shot, so Update cannot start a second Fire in the same
		// window.
		fireBlocked = true;

		// Fire at Player
		Vector3 awayFromPlayer = (transform.position - target.position).normalized;
		GameObject newBullet = Instantiate(bulletPrefab, this.transform.position, this.transform.rotation);
		// Passes the unit vector pointing from the enemy toward the player.
		newBullet.GetComponent<BulletScript>().setVelocity(-awayFromPlayer);

		yield return new WaitForSeconds(delay);
		fireBlocked = false;
	}

	private IEnumerator Invulnerability(float delay)
	{
		invulnerable = true;
		anim.Play(animPrefix + "_Hit");
		if (creatureType == CreatureType.GOBLIN)
		{
			spriteRenderer.sprite = damagedFrame;
		}
		yield return new WaitForSeconds(delay);
		// Both creature kinds get aggroFrame here once the window ends.
		spriteRenderer.sprite = aggroFrame;
		invulnerable = false;
	}

	/// <summary>
	/// Runs on every physics step while colliders overlap, so the invulnerable check is what limits
	/// damage to one hit per 0.5 s window.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		// Player Attack Area hit
		if (other.gameObject.CompareTag("PlayerAttackArea"))
		{
			// Hit by Player
			if (playerController.getDealingDamage() && !invulnerable)
			{
				Debug.Log("Dealing damage: " + playerController.getAttackDamage());
				// Death is handled by CheckDead on the next Update, not here.
				health -= playerController.getAttackDamage();

				enemyStabSound.Play();

				HitByPlayer();
				StartCoroutine(Invulnerability(invulnerabilityTimer));
			}
		}

		// Attack player
		if (other.gameObject.CompareTag("Player"))
		{
			if (creatureType == CreatureType.GOBLIN)
			{
				// The player's own invulnerability, turned on by StartInvulnerable, limits goblin
				// contact damage to one point per window.
				if (!target.GetComponent<PlayerController>().getInvulnerable())
				{
					target.GetComponent<PlayerController>().changeHealth(-1);
					target.GetComponent<PlayerController>().cameraController.ScreenShake(0.05f);
					target.GetComponent<PlayerController>().StartInvulnerable();
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	}

	public void SetTarget(Transform input)
	{
		// Changes what tracking, fleeing, firing and knockback aim at; playerController, read for
		// attack state, stays the one found in Awake.
		this.target = input;
	}

	public float map(float s, float a1, float a2, float b1, float b2)
	{
		// Linear remap of s from the range [a1, a2] onto [b1, b2]; map(3, 0, 6, 0, 100) is 50.
		return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
	}
}

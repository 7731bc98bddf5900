/*
 * Runs a staged boss fight in which phases rise as health falls, and each phase adds behaviour in
 * the physics step. Update redraws the health bar, sets bossPhase from health thresholds, plays
 * one-off music and anger sounds, and loads the ending scene at zero health. FixedUpdate reads
 * bossPhase to pick the animation and to start the firing, moving and rock-dropping routines. Each
 * routine is gated by a flag that its coroutine sets on entry and clears after a delay. Damage
 * comes from trigger contact with the player's attack area, followed by a timed invulnerability
 * window. Moving from phase 0 to 1 happens only through setBossPhase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BossController : MonoBehaviour
{
    private GameObject player;
    private PlayerController playerControl;
    private GameObject mainCamera;
    private CameraController cameraControl;
    private AudioSource BossMusic;
    private bool musicTriggered;
    private AudioSource OculaAngry;
    private bool angerTrigger;
    private AudioSource OculaHurt;
    private RockDropperController rockDropper;

    public GameObject bulletPrefab;
    private Transform cannon;
    private Transform cannon2;
    private Transform cannon3;
    /// <summary>
    /// Each coroutine sets its flag on entry and clears it after its delay, so only one instance of
    /// that routine runs at a time.
    /// </summary>
    private bool activated, fireBlocked, invulnerable;
    public bool rockBlocked;
    private float invulnerabilityTimer;
    private float bulletSpeed;
    private float bulletLifeTime;
    private float moveSpeed;

    /// <summary>
    /// 0 is dormant, 1 fires, 2 also moves, and 3 and above also drop rocks and swipe. Update
    /// assigns 2, 3 or 4 from health.
    /// </summary>
    public int bossPhase;
    private int health, maxHealth;
    private GameObject healthBarObject;
    private RectTransform healthBar;
    private Image healthBarImage, healthBarBackground;
    private Vector2 healthBarMaxWidth;

    private Animator anim;
    private string idleAnimation;
    private string swipeAnimation;

    void Awake()
    {
        player = GameObject.Find("Player");
        playerControl = player.GetComponent<PlayerController>();
        mainCamera = GameObject.Find("Main Camera");
        cameraControl = mainCamera.GetComponent<CameraController>();
        rockDropper = GameObject.Find("RockDropper").GetComponent<RockDropperController>();
        BossMusic = GameObject.Find("Sound_BossMusic").GetComponent<AudioSource>();
        musicTriggered = false;
        OculaAngry = GameObject.Find("Sound_OculaAnger").GetComponent<AudioSource>();
        angerTrigger = false;
        OculaHurt = GameObject.Find("Sound_OculaHurt").GetComponent<AudioSource>();

        healthBarObject = GameObject.Find("BossHealthBar");
        healthBar = healthBarObject.GetComponent<RectTransform>();
        healthBarImage = healthBarObject.GetComponent<Image>();
        healthBarBackground = GameObject.Find("BossHealthBarBackground").GetComponent<Image>();
        // Captures the bar's full authored width so UpdateHealthBar can scale it by the health
        // fraction.
        healthBarMaxWidth = new Vector2(healthBar.sizeDelta.x, healthBar.sizeDelta.y);

        cannon = transform.GetChild(0);
        // cannon2 and cannon3 are children of cannon, so aiming cannon also turns them.
        cannon2 = transform.GetChild(0).GetChild(0);
        cannon3 = transform.GetChild(0).GetChild(1);

        anim = GetComponent<Animator>();
        idleAnimation = "Ocula Neutral";
        swipeAnimation = "Ocula Swipe";

        activated = false;
        fireBlocked = false;
        rockBlocked = false;
        invulnerable = false;

        invulnerabilityTimer = 1f;
        bossPhase = 0;
        moveSpeed = 2f;
        bulletSpeed = 3f;
        bulletLifeTime = 5f;

        // With 40 health, phase 2 starts below 30, phase 3 below 20 and phase 4 below 14.
        health = 40;
        maxHealth = 40;
    }

    // Update is called once per frame
    void Update()
    {   
        //Controls the healthbar
        UpdateHealthBar();
        // UpdateHealthBar paints the bar red on black every frame, and this clears it again unless
        // the boss is invulnerable. The bar therefore shows only during the second after a hit.
        if (!invulnerable)
        {
            healthBarImage.color = Color.clear;
            healthBarBackground.color = Color.clear;
        }

        //phase checking
        if (bossPhase == 1 && !musicTriggered)
        {
            BossMusic.Play();
            musicTriggered = true;
        }
        // The checks run in ascending order, so the lowest matching threshold wins. Health 15 sets
        // 2 then 3 and stays at 3, while 13 goes on to 4.
        if (health < maxHealth * 0.75)
        { 
            bossPhase=2;
        }
        if (health < maxHealth * 0.5)
        { 
            bossPhase=3;
        }
        // This sits between the threshold checks, so the anger sound still plays when one hit
        // takes health from above 20 straight below 14. Phase 3 is set earlier in that frame.
        if (bossPhase == 3 && !angerTrigger)
        {
            OculaAngry.Play();
            angerTrigger = true;
        }
        if (health < maxHealth * 0.35)
        { 
            bossPhase=4;
        }

        checkDead();
    }

    void FixedUpdate()
    {
        //Animations
        if(bossPhase <= 2)
        {
            anim.Play(idleAnimation);
        }
        else if(bossPhase > 2)
        {
            anim.Play(swipeAnimation);
        }

        //State: Fire bullets
        if (!fireBlocked && bossPhase > 0)
        {
            // A new Fire starts only after the previous one clears fireBlocked, which gives one
            // three-bullet volley every 2 seconds.
            StartCoroutine(Fire(2f));
        }

        //State: Move right until the edge of the map
        if (bossPhase > 1)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so Move advances 2 units per
            // second until x reaches 65.
            if (this.transform.position.x < 65)
            {
                Move();
            }
        }

        //State: Drop rocks
        if (!rockBlocked && bossPhase > 2)
        {
            Debug.Log("rockDropped is: " + rockBlocked);
            // This uses the same gating as Fire: one rock and a half-second shake every 2 seconds
            // from phase 3 on.
            StartCoroutine(DropRock(2f));
        }
    }

    private void Move()
    {
        Vector3 dir = new Vector3(1, 0, 0);
        this.transform.position += dir*Time.deltaTime * moveSpeed;
    }

    private IEnumerator Fire(float delay)
    {
        fireBlocked = true;
        Vector3 difference = player.transform.position - cannon.transform.position;
        // Atan2 gives the offset's angle from the +x axis in degrees. A player straight above
        // gives 90, so cannon's right axis points at them.
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

        cannon.transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);

        //Spawn the Bullet
        GameObject newBullet = Instantiate(bulletPrefab, cannon.transform.position, cannon.transform.rotation);
        GameObject newBullet2 = Instantiate(bulletPrefab, cannon2.transform.position, cannon2.transform.rotation);
        GameObject newBullet3 = Instantiate(bulletPrefab, cannon3.transform.position, cannon3.transform.rotation);

        // Instantiate has already run each bullet's Awake, so these setters replace its defaults
        // before its Start reads lifetime.
        newBullet.GetComponent<BulletScript>().setBossVelocity(bulletSpeed);
        newBullet2.GetComponent<BulletScript>().setBossVelocity(bulletSpeed);
        newBullet3.GetComponent<BulletScript>().setBossVelocity(bulletSpeed);

        newBullet.GetComponent<BulletScript>().setLifeTime(bulletLifeTime);
        newBullet2.GetComponent<BulletScript>().setLifeTime(bulletLifeTime);
        newBullet3.GetComponent<BulletScript>().setLifeTime(bulletLifeTime);

        yield return new WaitForSeconds(delay);
        fireBlocked = false;
    }

    private IEnumerator DropRock(float delay)
    {
        rockBlocked = true;
        rockDropper.DropRock();
        cameraControl.ScreenShake(0.5f);
        yield return new WaitForSeconds(delay);
        rockBlocked = false;
    }

    //Healthbar functions
    private void UpdateHealthBar()
    {
        // Maps health linearly onto width. With 20 of 40 health and a 200-wide bar, the result is
        // 100.
        float currentWidth = map(health, 0, maxHealth, 0, healthBarMaxWidth.x);

        healthBarImage.color = Color.red;
        healthBarBackground.color = Color.black;

        healthBar.sizeDelta = new Vector2(currentWidth, healthBar.sizeDelta.y);
    }

    private void checkDead()
    {
        // Any health at or below zero counts, since a single hit can take it past zero.
        if (health <= 0)
        {
            BossMusic.Pause();
            SceneManager.LoadScene("TheEndMovie");
        }
    }

    public void setBossPhase(int input)
    {
        bossPhase = input;
    }

    //Math Methods
    public float map(float s, float a1, float a2, float b1, float b2)
    {
        // Maps s from a1..a2 onto b1..b2, so a1 and a2 must differ.
        return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
    }

    //Health Methods
    private void OnTriggerStay2D(Collider2D other)
    {
        // Damage applies only while the player reports an active attack. The invulnerability that
        // follows stops a continuing overlap from subtracting damage on every physics step.
        if (other.gameObject.CompareTag("PlayerAttackArea") && playerControl.getDealingDamage() && !invulnerable)
        {
            Debug.Log("Dealing damage: " + playerControl.getAttackDamage());
            health -= playerControl.getAttackDamage();
            OculaHurt.Play();
            StartCoroutine(Invulnerability(invulnerabilityTimer));
        }
    }

    private IEnumerator Invulnerability(float delay)
    {
        invulnerable = true;
        yield return new WaitForSeconds(delay);
        invulnerable = false;
    }

    //Get and set methods
    private bool AnimatorIsPlaying()
    {
        // normalizedTime's integer part counts completed loops, so this is true until layer 0's
        // current state first finishes.
        return anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1;
    }
    private bool AnimatorIsPlaying(string stateName)
    {
        return AnimatorIsPlaying() && anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }
}

/*
 * Runs a chicken that is killed by player attacks. Each hit subtracts the player's attack damage,
 * and a short invulnerability lets the Hit animation play. At zero health it leaves a corpse and
 * destroys itself. ChatBubbleController reads its health through getHealth to open a bubble when
 * it is hurt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChickenScript : MonoBehaviour
{
    private Animator animator;

    private PlayerController playerController;

    public GameObject corpsePrefab;
    public Sprite corpseSprite;

    private int health;
    private bool invulnerable;

    private AudioSource enemyStabSound;

    void Awake()
    {
        animator = GetComponent<Animator>();
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        health = 2;
        invulnerable = false;
        enemyStabSound = GameObject.Find("Sound_EnemyStabbed").GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!invulnerable)
        {
            // Idle is forced only outside the invulnerable window, so the Hit animation started by
            // a hit is kept for 0.6 seconds.
            animator.Play("ChickenIdle");
        }
        CheckDead();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerAttackArea") && playerController.getDealingDamage() && !invulnerable)
        {
            Debug.Log("I THE CHICKEN AM BEING HIT");
            animator.Play("Hit");
            enemyStabSound.Play();
            health -= playerController.getAttackDamage();
            // Without this window, a continuing overlap would subtract damage on every physics
            // step.
            StartCoroutine(Invulnerability(0.6f));
        }
    }

    private IEnumerator Invulnerability(float delay)
    {
        invulnerable = true;
        yield return new WaitForSeconds(delay);
        invulnerable = false;
    }

    void SpawnCorpse()
    {
        GameObject Corpse = Instantiate(corpsePrefab, this.transform.position, this.transform.rotation);
        // The corpse's Awake has already run inside Instantiate, so these calls replace its
        // default sprite and quality. CorpseScript reapplies the sprite every frame.
        Corpse.GetComponent<CorpseScript>().setSprite(corpseSprite);
        Corpse.transform.localScale = this.transform.localScale;
        Corpse.GetComponent<CorpseScript>().setQuality("great");
        Debug.Log("Corpse Quality is: " + Corpse.GetComponent<CorpseScript>().getQuality());
    }

    void CheckDead()
    {
        if (health <= 0)
        {
            SpawnCorpse();
            Destroy(this.gameObject);
        }
    }

    public int getHealth()
    {
        return health;
    }
}

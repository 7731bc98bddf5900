/*
 * Moves a projectile at a fixed velocity, damages the player on contact, and removes itself on
 * hitting the player or a wall, or when its lifetime ends. Spawners call the velocity and lifetime
 * setters right after Instantiate, before Start begins the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    private float speed;
    private float lifetime;
    private int damage;
    private Rigidbody2D rb2d;
    private BoxCollider2D collider;
    private PlayerController playerControl;
    private Vector3 velocity;
    
    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        collider = GetComponent<BoxCollider2D>();
        playerControl = GameObject.Find("Player").GetComponent<PlayerController>();
        speed = 200f;
        velocity = new Vector3(0,0,0);
        lifetime = 2f;
        damage = 1;
    }

    void Start()
    {
        // The timer starts here rather than in Awake, so a lifetime set just after Instantiate is
        // the one used.
        StartCoroutine(LifeTimer(lifetime));
    }

    // Update is called once per frame
    void Update()
    {   
        
    }

    void FixedUpdate()
    {
        // Velocity is scaled by speed 200 and the step length. A boss bullet at 3 with a 0.02 s
        // fixed step moves 3*200*0.02 = 12 units per second.
        rb2d.velocity = velocity * speed * Time.deltaTime;
    }

    public void setVelocity(Vector3 input)
    {
        velocity = input;
    }

    public void setBossVelocity(float speedSet)
    {
        velocity = this.transform.right * speedSet;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Bullet Collided with: " + other.tag);
        // A hit on an invulnerable player neither damages nor removes the bullet, so it carries
        // on.
        if (other.gameObject.CompareTag("Player") && !playerControl.getInvulnerable())
        {
            playerControl.changeHealth(-damage);
            playerControl.cameraController.ScreenShake(0.05f);
            playerControl.StartInvulnerable();
            Destroy(this.gameObject);
        } 
        if (other.gameObject.CompareTag("Wall"))
        {
            Destroy(this.gameObject);
        }
    }

    IEnumerator LifeTimer(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("Bullet timed out");
        Destroy(this.gameObject);
    }

    public void setLifeTime(float input)
    {
        lifetime = input;
    }
}

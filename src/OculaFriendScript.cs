/*
 * Fades this sprite in while the player is within detection range and out when farther away, and
 * removes it entirely when the player holds both runes.
 */
using UnityEngine;

public class OculaFriendScript : MonoBehaviour
{
    private Transform playerTransform;
    private float distanceToDetect;

    private SpriteRenderer spriteRenderer;
    private float alphaValue;

    void Awake()
    {
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        if (playerTransform.gameObject.GetComponent<PlayerController>().getRune1() && playerTransform.gameObject.GetComponent<PlayerController>().getRune2()) {
            Destroy(this.gameObject);
        }
        spriteRenderer = GetComponent<SpriteRenderer>();
        distanceToDetect = 5.0f;
        alphaValue = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Bring Ocula into existence as the player nears him
        float distanceBetween = Vector3.Distance(this.transform.position, playerTransform.position);
        if (distanceBetween < distanceToDetect && alphaValue < 1.0f)
        {
            // Alpha moves 0.05 per frame, so a full fade from 0 to 1 takes about 20 frames; at
            // exactly the detection distance neither branch runs and alpha holds.
            alphaValue += 0.05f;
        }
        else if (distanceBetween > distanceToDetect && alphaValue > 0.0f)
        {
            alphaValue -= 0.05f;
        }
        spriteRenderer.color = new Color(255f, 255f, 255f, alphaValue);
    }
}

/*
 * Gives a prop simple depth sorting by comparing its y position with the player's each frame: when
 * the player stands lower the prop moves to the Background layer so the player draws over it,
 * otherwise it stays in the Foreground.
 */
using UnityEngine;

public class PropController : MonoBehaviour {

    private SpriteRenderer spriteRenderer;
    private Transform transform;
    private Transform playerTransform;

    void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        transform = GetComponent<Transform>();
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        spriteRenderer.sortingLayerName = "Foreground";
    }

    void Start() {
        
    }

	void Update () {
        if(playerTransform.position.y < transform.position.y) { //Player in front of obj
            spriteRenderer.sortingLayerName = "Background"; //lower sorting value
        } else { //Player behind obj
            spriteRenderer.sortingLayerName = "Foreground"; //higher sorting value
        }
	}

}

/*
 * Shows the cave door sprite that matches which of the player's two runes are held: none, left
 * only, right only, or both for the open door.
 */
using UnityEngine;

public class CaveDoorController : MonoBehaviour
{

    public Sprite EmptyClosed, LeftRuneClosed, RightRuneClosed, OpenDoor;
    private Sprite currSprite;

    private SpriteRenderer spriteRenderer;
    private PlayerController playerControl;

    private bool rune1, rune2;

    void Awake()
    {
        playerControl = GameObject.Find("Player").GetComponent<PlayerController>();
        spriteRenderer = GetComponent<SpriteRenderer>();

        // Runes are read once, so PlayerController must hold its rune state by this Awake. Later
        // changes are not shown.
        rune1 = playerControl.getRune1();
        rune2 = playerControl.getRune2();

        if (rune1 && !rune2)
        {
            currSprite = LeftRuneClosed;
        }
        if (!rune1 && rune2)
        {
            currSprite = RightRuneClosed;
        }
        if (rune1 && rune2)
        {
            currSprite = OpenDoor;
        }
        if (!rune1 && !rune2)
        {
            currSprite = EmptyClosed;
        }
        spriteRenderer.sprite = currSprite;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

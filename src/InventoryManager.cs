/*
 * Drops items on the Drop button. A carried item is released first, and only when nothing is
 * carried is one item taken from the player's stored inventory; adding goes straight through to
 * PlayerController.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    private GameObject player;
    private List<GameObject> playerInventory;
    private PlayerController playerController;
    private GameControllerScript gameControllerScript;

    void Awake()
    {
        player = GameObject.Find("Player");
        playerController = player.GetComponent<PlayerController>();
        playerInventory = playerController.getInventory();

        gameControllerScript = GameObject.Find("GameController").GetComponent<GameControllerScript>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Drop"))
        {
            dropItem();
        }
    }

    public void dropItem()
    {
        if (playerController.carrying)
        { // From Player
            // Unparenting leaves the item where it is in the world instead of following the
            // player; the carried reference and flag are then cleared so the next press falls
            // through to storage.
            playerController.getCarriedItem().GetComponent<Transform>().SetParent(null);
            playerController.setCarriedItem(null);
            playerController.carrying = false;
        }
        else if (playerInventory.Count > 0)
        { // From Storage
            playerController.RemoveFromInventory();
            // The inventory display is refreshed only after a removal from storage, since dropping
            // a carried item leaves storage unchanged.
            gameControllerScript.UpdateInventory();
        }
        else
        { // Empty
            return;
        }
    }

    public void addItem(GameObject input)
    {
        playerController.AddToInventory(input);
    }
}

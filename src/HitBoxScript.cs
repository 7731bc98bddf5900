using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a trigger collider under the player and turns a Harvest press while overlapping the bed
/// or an upgrade stand into an action.
/// </summary>
public class HitBoxScript : MonoBehaviour
{
    private PlayerController playerControl;

    // Temporary boolean to prevent new day from being called multiple times
    // This is hugely important later on, since calling a new day when we
    // a new day is already ongoing will REALLY mess things up as it stands.
    private bool ending;

    // The frame whose Harvest press last bought at a stand: a frame that runs two physics steps
    // reads its press in both, and a stand sells once a press.
    private int harvestFrame;

    void Start()
    {
        playerControl = GameObject.Find("Player").GetComponent<PlayerController>();
        ending = false;
        harvestFrame = -1;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement defined in parent object
    }

    // Information collection from the Triggers (only 2D supported).
    void OnTriggerStay2D(Collider2D other)
    {
        // Both the player's endingday flag and the local ending flag must be clear, so holding the
        // bed trigger for several frames ends the day only once.
        if (other.gameObject.CompareTag("Bed") && Input.GetButtonDown("Harvest") && !playerControl.endingday && !ending)
        {
            // Prevent new day from being called multiple times
            // First part of this guard - second part is the ending boolean.
            playerControl.endingday = true;
            Debug.Log("Ending day via bed");
            ending = true;
            playerControl.endDay();
            // The local guard reopens one second later; endingday on the player is left set here
            // and is cleared elsewhere, if at all.
            StartCoroutine(delayTime(1.0f));
        }

        // Health costs 20 gold and raises both max and current health by one, so the new point
        // arrives already filled.
        if (other.gameObject.CompareTag("HealthUpgrade") && Input.GetButtonDown("Harvest") && harvestFrame != Time.frameCount && playerControl.getGold() >= 20)
        {
            harvestFrame = Time.frameCount;
            playerControl.changeGold(-20);
            playerControl.changeMaxHealth(1);
            playerControl.changeHealth(1);
            playerControl.getGameController().UpdateHealthBar();
            Debug.Log("Player Max Health increased to: " + playerControl.maxHealth);
        }

        if (other.gameObject.CompareTag("AttackUpgrade") && Input.GetButtonDown("Harvest") && harvestFrame != Time.frameCount && playerControl.getGold() >= 10)
        {
            harvestFrame = Time.frameCount;
            playerControl.changeGold(-10);
            playerControl.changeAttackDamage(1);
            Debug.Log("Player Attack Damage increased to: " + playerControl.getAttackDamage());
        }

        // Speed costs 5 gold and adds 1000 per purchase, so speed is on a scale of thousands.
        if (other.gameObject.CompareTag("SpeedUpgrade") && Input.GetButtonDown("Harvest") && harvestFrame != Time.frameCount && playerControl.getGold() >= 5)
        {
            harvestFrame = Time.frameCount;
            playerControl.changeGold(-5);
            playerControl.changeSpeed(1000.0f);
            Debug.Log("Player Speed increased to: " + playerControl.getSpeed());
        }

        // Cleared on every frame of overlap with any trigger, whatever it is.
        playerControl.harvesting = false;

    }

    public PlayerController getPlayerControl()
    {
        return playerControl;
    }

    /// <summary>
    /// Only resets the local guard after the delay; nothing else waits on it.
    /// </summary>
    IEnumerator delayTime(float delay)
    {
        yield return new WaitForSeconds(delay);
        ending = false;
    }
}

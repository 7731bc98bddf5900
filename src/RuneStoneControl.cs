using UnityEngine;

/// <summary>
/// Removes this rune stone once the player holds the second rune.
/// </summary>
public class RuneStoneControl : MonoBehaviour
{
    
    private PlayerController playerControl;
    
    // Start is called before the first frame update
    void Start()
    {
        playerControl = GameObject.Find("Player").GetComponent<PlayerController>();
        // Checked in Start as well as Update, so a stone already collected never shows for a
        // frame.
        if (playerControl.rune2)
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (playerControl.rune2)
        {
            Destroy(this.gameObject);
        }
    }
}

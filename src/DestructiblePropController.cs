/*
 * Removes a prop when the player's attack hits it with the required weapon. The removal is
 * recorded in PlayerPrefs, so the prop stays gone when the scene loads again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestructiblePropController : MonoBehaviour
{
    private PlayerController playerController;
    public int id;
    private string playerPrefsString;
    private AudioSource woodChopSound;

    [SerializeField]
    private PlayerController.WeaponType requiredWeapon;

    void Awake()
    {   
        // The key is the scene name, a slash and the id, so id 3 in a scene named Cave gives
        // Cave/3. A missing key reads as 0, and ids must differ within a scene.
        playerPrefsString = SceneManager.GetActiveScene().name + "/" + id;
        if (PlayerPrefs.GetInt(playerPrefsString) != 0)
        {
            Destroy(this.gameObject);
        }   
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        woodChopSound = GameObject.Find("Sound_WoodChop").GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("PlayerAttackArea") && playerController.getDealingDamage() && playerController.getWeapon() == requiredWeapon)
        {
            PlayerPrefs.SetInt(playerPrefsString, 1);
            woodChopSound.Play();
            Debug.Log("Destroying Stump");
            Destroy(this.gameObject);
        }
    }
}

using UnityEngine;

/// <summary>
/// Plays the boss's rant animation on first contact, then roars and starts phase one when it
/// finishes.
/// </summary>
public class OculaRantController : MonoBehaviour
{
    private Animation anim;
    private bool triggered; // Used to trigger the first roar
    private bool deactivate;

    private BossController bossControl; // Used to call the roar for the boss phases
    private AudioSource OculaInitialRoar;

    void Awake()
    {
        anim = GetComponent<Animation>();
        triggered = false;
        deactivate = false;

        bossControl = GameObject.Find("OculaTransformed (1)").GetComponent<BossController>();
        OculaInitialRoar = GameObject.Find("Sound_OculaInitialRoar").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Waits for the animation to stop so the roar and phase one follow it, and clears
        // triggered so they happen once.
        if (!anim.isPlaying && triggered)
        {
            OculaInitialRoar.Play();
            bossControl.setBossPhase(1);
            triggered = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !deactivate)
        {
            anim.Play();
            triggered = true;
            // Keeps later entries by the player from replaying the rant.
            deactivate = true;
        }
    }
}

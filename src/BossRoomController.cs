/*
 * Closes the boss room door once, when the player first stands in its trigger, with a rumble and a
 * two-second shake. After that it widens the camera view every frame.
 */
using UnityEngine;

public class BossRoomController : MonoBehaviour
{
    private Animation anim;
    private AudioSource rumbleDoorSound;
    private bool doorClosed;

    private Camera playerCamera;
    public int zoomPosition;

    void Awake()
    {
        anim = GetComponent<Animation>();
        doorClosed = false;
        playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        rumbleDoorSound = GameObject.Find("Sound_DoorRockRumble").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (doorClosed)
        {
            ZoomOutCamera();
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // doorClosed makes this one-shot, even though the trigger fires on every physics step
        // while the player stays inside.
        if (other.CompareTag("Player") && !doorClosed)
        {
            doorClosed = true;
            anim.Play();
            
            rumbleDoorSound.Play();
            playerCamera.GetComponent<CameraController>().ScreenShake(2f);
        }
    }

    private void ZoomOutCamera()
    {
        // Adds 2 to the orthographic size per second until it reaches zoomPosition. The last step
        // can overshoot by up to one frame's increment.
        if (playerCamera.orthographicSize < zoomPosition)
        {
            playerCamera.orthographicSize += 2f*Time.deltaTime;
        }
    }
}

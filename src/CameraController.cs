/*
 * Keeps the camera 1.5 units above the player, keeping its own z, and adds random jitter while a
 * shake timer runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Transform transform;
    private bool shaking;
    private float strength;
    public Transform playerTransform;

    void Awake()
    {
        transform = GetComponent<Transform>();
        shaking = false;
        strength = 0.25f;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + 1.5f, transform.position.z);
        if (shaking)
        {
            // Position is reset from the player first each frame, so jitter of up to 0.25 per axis
            // never accumulates.
            transform.position += new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0f);
        }
    }

    public void ScreenShake(float time)
    {
        shaking = true;
        // Each call starts its own timer, and whichever timer ends first turns shaking off.
        StartCoroutine(ShakeTimer(time));
    }

    IEnumerator ShakeTimer(float time)
    {
        yield return new WaitForSeconds(time);
        shaking = false;
    }
}

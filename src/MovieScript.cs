/*
 * Plays the movie texture on this object's renderer and, once it stops or any key is pressed,
 * loads the next scene chosen by the active scene's name: the intro leads to Town, while the
 * game-over and ending movies lead to MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MovieScript : MonoBehaviour
{
    private bool skip;

    void Awake()
    {
        ((MovieTexture)GetComponent<Renderer>().material.mainTexture).Play();
        skip = false;
        // A Player found here is destroyed along with the game controller and every PlayerPrefs
        // key, so the next game does not start from the old state.
        if (GameObject.Find("Player") != null)
        {
            Destroy(GameObject.Find("Player"));
            DestroyImmediate(GameObject.Find("GameController"));
            PlayerPrefs.DeleteAll();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Allows for skipping of backstory
        if (Input.anyKeyDown)
        {
            // The skip flag is never cleared; it stays set until the scene load replaces this
            // object.
            skip = true;
        }

        // Load game if completed
        if (((MovieTexture)GetComponent<Renderer>().material.mainTexture).isPlaying == false
            && SceneManager.GetActiveScene().name == "IntroMovie")
        {
            SceneManager.LoadScene("Town");
        } // or skipped
        else if (SceneManager.GetActiveScene().name == "IntroMovie" && skip) {
            SceneManager.LoadScene("Town");
        }
        
        // Load to Menu if completed
        if (((MovieTexture)GetComponent<Renderer>().material.mainTexture).isPlaying == false
            && SceneManager.GetActiveScene().name == "GameOverMovie")
        {
            SceneManager.LoadScene("MainMenu");
        } // or skipped
        else if (SceneManager.GetActiveScene().name == "GameOverMovie" && skip) 
        {
            SceneManager.LoadScene("MainMenu");
        }

        // Load Menu if completed
        if (((MovieTexture)GetComponent<Renderer>().material.mainTexture).isPlaying == false
            && SceneManager.GetActiveScene().name == "TheEndMovie")
        {
            SceneManager.LoadScene("MainMenu");
        } // or skipped
        else if (SceneManager.GetActiveScene().name == "TheEndMovie" && skip) 
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}

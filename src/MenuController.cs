/*
 * Main menu that hooks the play button, found by object name in Awake, to load the intro movie
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    private Button playButton; 

    void Awake()
    {
        playButton = GameObject.Find("PlayButton").GetComponent<Button>();
        playButton.onClick.AddListener(StartGame);

    }

    // Update is called once per frame
    void Update()
    {
   
    }

    public void StartGame()
    {
        SceneManager.LoadScene("IntroMovie");
    }
}

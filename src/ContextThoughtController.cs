/*
 * Shows a fixed line of text in the player's chat box while the player is within 5 units of this
 * object. The box grows open and shrinks closed over several frames. This object's own sprite is
 * cleared so only the thought appears. Every thought writes into the same box and text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContextThoughtController : MonoBehaviour
{
    public string textToSay;

    private Transform parentTransform;
    private Transform playerTransform;
    
    private Image chatImage;
    private Text chatText;
    private GameObject chatBox;

    private float distanceToDetect;

    private Vector3 originalScale;
    private Vector3 currentScale;

    void Awake()
    {
        distanceToDetect = 5f;

        parentTransform = GetComponent<Transform>();
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        chatBox = GameObject.Find("Player").GetComponent<Transform>().Find("ChatBox").gameObject;
        chatImage = GameObject.Find("Player").GetComponent<Transform>().Find("ChatBox").Find("ChatBubble").GetComponent<Image>();
        chatText = GameObject.Find("PlayerChatText").GetComponent<Text>();

        //Initialize scale for expand and contract
        originalScale = new Vector3(chatBox.GetComponent<RectTransform>().localScale.x, chatBox.GetComponent<RectTransform>().localScale.y, chatBox.GetComponent<RectTransform>().localScale.z);
        currentScale = chatBox.GetComponent<RectTransform>().localScale;
        Debug.Log("Scale Vector is: " + currentScale);
        //Normalize
        currentScale.x = 0f;
        Debug.Log("Scale Vector is: " + currentScale);
        chatBox.GetComponent<RectTransform>().localScale = currentScale;

        GetComponent<SpriteRenderer>().sprite = null;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(parentTransform.position, playerTransform.position);
        // The chat box is shared with every other thought, so its scale is read afresh.
        currentScale = chatBox.GetComponent<RectTransform>().localScale;

        // Five steps of 0.7784 reach the 3.892 limit. The text is written on each growing step, so
        // this thought's line replaces whatever was shown.
        if (distance < distanceToDetect && currentScale.x < 3.892)
        {
            currentScale.x += 0.7784f;
            chatBox.GetComponent<RectTransform>().localScale = currentScale;
            chatText.text = textToSay;
        }
        else if (distance > distanceToDetect && currentScale.x > .001 && chatText.text == textToSay)
        {
            currentScale.x -= 0.7784f;
            chatBox.GetComponent<RectTransform>().localScale = currentScale;
        }
    }
}

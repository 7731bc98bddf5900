/*
 * Grows and shrinks a speech bubble horizontally, one step per frame, each step a fifth of its
 * authored width. For a chicken parent the bubble opens when that chicken's health is low. For any
 * other parent it opens while the player is within the detection distance. The authored scale is
 * captured in Awake and the bubble starts collapsed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubbleController : MonoBehaviour
{

    private Transform parentTransform;

    private Transform playerTransform;
    
    private Image chatImage;
    private Text chatText;

    private float distanceToDetect;

    private Vector3 originalScale;
    private Vector3 currentScale;


    public float setDistance;

    void Awake()
    {
        //check for set distance
        if (setDistance == 0)
        {
            distanceToDetect = 5f;
        }
        else
        {
            distanceToDetect = setDistance;
        }

        parentTransform = GetComponent<Transform>().parent;
        playerTransform = GameObject.Find("Player").GetComponent<Transform>();
        chatImage = GetComponent<Transform>().GetChild(0).GetComponent<Image>();
        chatText = GetComponent<Transform>().GetChild(1).GetComponent<Text>();

        //Initialize Scale for expand and contract
        originalScale = new Vector3(GetComponent<RectTransform>().localScale.x, GetComponent<RectTransform>().localScale.y, GetComponent<RectTransform>().localScale.z);
        currentScale = GetComponent<RectTransform>().localScale;
        Debug.Log("Scale Vector is: " + currentScale);
        //Normalize
        currentScale.x = 0f;
        Debug.Log("Scale Vector is: " + currentScale);
        GetComponent<RectTransform>().localScale = currentScale;

    }

    // Expand or contract the chat bubble
    void Update()
    {
        //check if it's the chicken, if so look at the health
        if (parentTransform.gameObject.CompareTag("Chicken"))
        {
            int health = parentTransform.gameObject.GetComponent<ChickenScript>().getHealth();

            // The bubble opens below 2 health and closes above 2. At exactly 2, the chicken's
            // starting health, it stays as it is.
            if (health < 2 && currentScale.x < originalScale.x)
            {
                // Five steps of 0.2 take x from 0 back to the authored width.
                currentScale.x += originalScale.x * 0.2f;
                GetComponent<RectTransform>().localScale = currentScale;
            }
            else if (health > 2 && currentScale.x > .001)
            {
                currentScale.x -= originalScale.x * 0.2f;
                GetComponent<RectTransform>().localScale = currentScale;
            }
        }
        else
        {
            float distance = Vector3.Distance(parentTransform.position, playerTransform.position);

            // A distance exactly equal to the threshold leaves the bubble unchanged.
            if (distance < distanceToDetect && currentScale.x < originalScale.x)
            {
                currentScale.x += originalScale.x * 0.2f;
                GetComponent<RectTransform>().localScale = currentScale;
            }
            else if (distance > distanceToDetect && currentScale.x > .001)
            {
                currentScale.x -= originalScale.x * 0.2f;
                GetComponent<RectTransform>().localScale = currentScale;
            }
        }
    }
}

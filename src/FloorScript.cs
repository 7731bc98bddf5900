using UnityEngine;

public class FloorScript : MonoBehaviour
{
    public Sprite variation1, variation2, variation3;
    private SpriteRenderer renderer;
	// Start is called before the first frame update
	void Start()
    {
        renderer = GetComponent<SpriteRenderer>();

        // The integer Range excludes its upper bound, so this gives 0, 1 or 2, one value for each
        // variation.
        int randNum = Random.Range(0, 3);
        if(randNum == 0)
        {
            renderer.sprite = variation1;
        }
        if (randNum == 1)
        {
            renderer.sprite = variation2;
        }
        if (randNum == 2)
        {
            renderer.sprite = variation3;
        }
    }

    // Update is called once per frame
    void Update()
    {    
    }
}

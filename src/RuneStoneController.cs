using UnityEngine;

/// <summary>
/// Holds no behaviour of its own; rune pickup is handled in PlayerController by tag.
/// </summary>
public class RuneStoneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

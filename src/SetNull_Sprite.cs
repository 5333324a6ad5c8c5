using UnityEngine;

public class SetNull_Sprite : MonoBehaviour {
	public GameObject Child;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame; this only hides the child, never shows it again.
		if(gameObject.GetComponent<SpriteRenderer>().sprite == null )
		{
			Child.SetActive(false); // an green waves cua bong
		}
	}
}

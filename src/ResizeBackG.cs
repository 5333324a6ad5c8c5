using UnityEngine;

public class ResizeBackG : MonoBehaviour {
	public Camera cam;  // vi tri camera
	
	// Use this for initialization
	void Start () {
		float height = 2.0f * cam.orthographicSize;
		float width = height * cam.aspect;
		// Covers the camera view plus a 1/40 margin per axis; e.g. orthographicSize 5 gives height
		// 10.25.
		transform.localScale = new Vector3((width+width/40)/GetComponent<Renderer>().bounds.size.x, (height+height/40)/GetComponent<Renderer>().bounds.size.y, 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}

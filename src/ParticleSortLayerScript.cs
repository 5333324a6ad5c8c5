using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Needs a LineRenderer on this object, otherwise this throws on start.
		GetComponent<LineRenderer>().sortingLayerName = "LineRenderer"; //Khởi tạo layer
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

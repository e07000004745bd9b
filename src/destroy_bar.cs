using UnityEngine;

public class destroy_bar : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes this object three seconds after it starts.
		Destroy(gameObject , 3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

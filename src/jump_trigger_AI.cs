using UnityEngine;

/// <summary>
/// Marker that makes any "Vehicle" entering it fire its Animator "Jump" trigger. The entering
/// object must have an Animator.
/// </summary>
public class jump_trigger_AI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            col.gameObject.GetComponent<Animator>().SetTrigger("Jump");
        }
    }
}

using UnityEngine;

/// <summary>
/// Turns this trigger's BoxCollider off while a "Vehicle" passes through and back on when it
/// leaves. GetComponent returns the first BoxCollider on the object.
/// </summary>
public class hurdle_trigger_behaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Vehicle")
        {
            base.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            base.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}

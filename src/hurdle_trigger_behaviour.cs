using UnityEngine;

/// <summary>
/// Turns the hurdle's solid BoxColliders off while a "Vehicle" passes through and back on when it
/// leaves. The trigger's own BoxCollider stays on, or it would not see the Vehicle leave.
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
            foreach (BoxCollider box in gameObject.GetComponents<BoxCollider>())
            {
                if (!box.isTrigger)
                {
                    box.enabled = false;
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicle")
        {
            foreach (BoxCollider box in gameObject.GetComponents<BoxCollider>())
            {
                if (!box.isTrigger)
                {
                    box.enabled = true;
                }
            }
        }
    }
}

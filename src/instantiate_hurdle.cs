/*
 * Waits for bar_collision to raise its static instantiate_hurdle flag. Three seconds later it
 * spawns a copy of hurdle at this object's position and rotation, then deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class instantiate_hurdle : MonoBehaviour {

    public GameObject hurdle;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (bar_collision.instantiate_hurdle == true)
        {
            // The flag is cleared at once so that each raise starts only one spawn.
            bar_collision.instantiate_hurdle = false;

            StartCoroutine("Wait");
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        Instantiate(hurdle, gameObject.transform.position, gameObject.transform.rotation);
        gameObject.SetActive(false);
    }
}

/*
 * A collectible coin that counts a pickup when an object tagged Horse enters its trigger sphere,
 * adding one to the "coins" value in PlayerPrefs. On the next Update it plays the sound and
 * destroys itself. While the "Magnet" preference reads "true", the sphere widens to the radius
 * field so the coin is caught from farther away.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class coin_catch_script : MonoBehaviour {
	private float radius = 5;
	private float force = 1000;
    private bool inside = false;
	private Transform magnet;
    private int temp;
    public AudioSource aud;
	// Use this for initialization
	void Start () {
	force = 1000;
		// Every coin resets Magnet to "false" when it starts, so the magnet effect is off whenever
		// the scene loads.
		PlayerPrefs.SetString("Magnet", "false");
		magnet = GameObject.FindWithTag("Horse").GetComponent<Transform>();
		GetComponent<SphereCollider>().radius = 1;
		inside = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Any Magnet value other than "true" or "false" leaves the collider radius as it was.
		if(PlayerPrefs.GetString("Magnet")=="true")
        {
			GetComponent<SphereCollider>().radius = radius;
        }
		else if(PlayerPrefs.GetString("Magnet") == "false")
        {
			GetComponent<SphereCollider>().radius = 1.5f;

		}
			if (inside==true)
				{
					Vector3 direction = magnet.position - transform.position;

					float distance = direction.magnitude;

					float k = (radius - distance) / radius;

					aud.Play();
					Destroy(gameObject);
				}
	}

    void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Horse")
		{

			
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+1);
			inside = true;
		}

	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Horse")
		{	
			
			inside = false;
		}

	}


}

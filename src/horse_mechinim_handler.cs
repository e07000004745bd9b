/*
 * Runs the player horse's race start and its sideways steering. Start hides the touch controls,
 * finds the start gate that matches the level, and sets a trotting state in the static speed
 * fields. Leaving the starting_point trigger launches Wait. Wait signals door_mechnim, holds every
 * speed at zero for one second, then reveals the touch controls, removes the gate and sets a
 * gallop speed taken from the chosen horse. It also starts the AI horses' run animation, and
 * Wait_1 releases their physics half a second later.
 */
using UnityEngine;
using System.Collections;

public class horse_mechinim_handler : MonoBehaviour
{
	/// <summary>
	/// These statics belong to the class rather than to an instance, so other code can read them
	/// through the class name. Start and Wait are the places here that write them.
	/// </summary>
	public static float Vertical_speed;
	public static float Horizontal_speed;
	public static bool forward_pressed_button;
	public static float Max_speed;
    public static bool Galoping_pressed;
    public static bool troting_pressed;
    GameObject start_bar;
	public GameObject[] AI_horse;
    public GameObject touch_canvas;
    public AudioSource horse_riding;
    public float speed = 1;

 // Use this for initialization
   void Start () {
        touch_canvas.SetActive(false);
        // Level bands pick the gate: levels 1–4 use the "start_bar" tag, 5–12 use "start_bar_2",
        // and 13–16 use "start_bar_1". Any other level leaves start_bar unassigned.
        if (PlayerPrefs.GetInt ("level_num") == 1 || PlayerPrefs.GetInt ("level_num") == 2 || PlayerPrefs.GetInt ("level_num") == 3 || PlayerPrefs.GetInt ("level_num") == 4) {
			start_bar =GameObject.FindGameObjectWithTag("start_bar");
		}
        else if (PlayerPrefs.GetInt("level_num") == 5 || PlayerPrefs.GetInt("level_num") == 6 || PlayerPrefs.GetInt("level_num") == 7 || PlayerPrefs.GetInt("level_num") == 8)
        {
            start_bar = GameObject.FindGameObjectWithTag("start_bar_2");
        }
        else if (PlayerPrefs.GetInt("level_num") == 9 || PlayerPrefs.GetInt("level_num") == 10 || PlayerPrefs.GetInt("level_num") == 11 || PlayerPrefs.GetInt("level_num") == 12)
        {
            start_bar = GameObject.FindGameObjectWithTag("start_bar_2");
        }
        else if (PlayerPrefs.GetInt("level_num") == 13 || PlayerPrefs.GetInt("level_num") == 14 || PlayerPrefs.GetInt("level_num") == 15 || PlayerPrefs.GetInt("level_num") == 16)
        {
            start_bar = GameObject.FindGameObjectWithTag("start_bar_1");
        }

        Galoping_pressed = false;
        troting_pressed = true;
        Max_speed = 1;
        forward_pressed_button = true;
        Vertical_speed = 1f;
        

    }
	
	// Update is called once per frame
	void Update () {
        Vector3 dir = Vector3.zero;
        // Only x is driven, so a full axis value moves the horse sideways in world space by speed
        // units per second.
        dir.x = ControlFreak2.CF2Input.GetAxis("Horizontal_1");
        transform.position += dir * speed * Time.deltaTime;
    }
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "starting_point")
		{
			StartCoroutine ("Wait");
		}

	}
	IEnumerator Wait()
    {
        // Setting "door" to "true" lets door_mechnim open the gates, while every speed value stays
        // at zero during the one-second hold.
        PlayerPrefs.SetString("door", "true");
        Galoping_pressed = false;
        troting_pressed = false;
        Max_speed = 0;
        forward_pressed_button = false;
        Vertical_speed = 0f;
        yield return new WaitForSeconds (1);
        Debug.Log("go go go");
            horse_riding.Play();
        touch_canvas.SetActive(true);
        start_bar.SetActive(false);
        Galoping_pressed = true;
        troting_pressed = false;
        if (PlayerPrefs.GetInt("horse_selection")==1)
        {
            // The stored speed is divided by 3, so a saved horse_1_speed of 6 gives a Max_speed of
            // 2. A selection outside 1–4 leaves the 0 set above.
            Max_speed = PlayerPrefs.GetFloat("horse_1_speed") / 3;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            Max_speed = PlayerPrefs.GetFloat("horse_2_speed") / 3;
            Debug.Log(PlayerPrefs.GetFloat("horse_2_speed") / 3);
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            Max_speed = PlayerPrefs.GetFloat("horse_3_speed") / 3;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            Max_speed = PlayerPrefs.GetFloat("horse_4_speed") / 3;
        }
        forward_pressed_button = true;
        Vertical_speed = 1f;
        // The AI horses start their Run animation now, but their rigidbodies stay kinematic until
        // Wait_1 frees them half a second later.
        StartCoroutine ("Wait_1");
		AI_horse [0].GetComponent<Animator> ().SetBool("Run", true);
		AI_horse [1].GetComponent<Animator> ().SetBool("Run", true);
        AI_horse[2].GetComponent<Animator>().SetBool("Run", true);
        AI_horse[3].GetComponent<Animator>().SetBool("Run", true);
	}
	IEnumerator Wait_1()
	{
		yield return new WaitForSeconds (0.5f);
		// Clearing isKinematic hands each AI horse over to the physics engine.
		AI_horse [0].GetComponent<Rigidbody> ().isKinematic = false;
		AI_horse [1].GetComponent<Rigidbody> ().isKinematic = false;
		AI_horse [2].GetComponent<Rigidbody> ().isKinematic = false;
        AI_horse[3].GetComponent<Rigidbody> ().isKinematic = false;
    }
}

/*
 * Swings ten gate halves, five left and five right, about their local X axis. At start each left
 * half turns -90 degrees and each right half +90. The first time the "door" preference reads
 * "true", they turn back by 60 degrees, for a net -30 and +30. That preference is set by the Wait
 * coroutine in horse_mechinim_handler, and it is reset to "false" here once the turn is applied.
 */
using UnityEngine;

public class door_mechnim : MonoBehaviour
{
    public GameObject door_1_left;
    public GameObject door_2_left;
    public GameObject door_3_left;
    public GameObject door_4_left;
    public GameObject door_5_left;

    public GameObject door_1_right;
    public GameObject door_2_right;
    public GameObject door_3_right;
    public GameObject door_4_right;
    public GameObject door_5_right;
    bool doors_opened;
    // Use this for initialization
    void Start()
    {
        doors_opened = false;
        door_1_left.transform.Rotate(-90, 0, 0);
        door_2_left.transform.Rotate(-90, 0, 0);
        door_3_left.transform.Rotate(-90, 0, 0);
        door_4_left.transform.Rotate(-90, 0, 0);
        door_5_left.transform.Rotate(-90, 0, 0);
        door_1_right.transform.Rotate(90, 0, 0);
        door_2_right.transform.Rotate(90, 0, 0);
        door_3_right.transform.Rotate(90, 0, 0);
        door_4_right.transform.Rotate(90, 0, 0);
        door_5_right.transform.Rotate(90, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // doors_opened stops the doors from turning a second time in this scene.
        if (doors_opened == false && PlayerPrefs.GetString("door") == "true")
        {
            doors_opened = true;
            // PlayerPrefs outlives the scene, so clearing the flag here keeps a later scene's
            // gates from opening as soon as it loads.
            PlayerPrefs.SetString("door", "false");
            Debug.Log(PlayerPrefs.GetString("door"));
            door_1_left.transform.Rotate(60, 0, 0);
            door_2_left.transform.Rotate(60, 0, 0);
            door_3_left.transform.Rotate(60, 0, 0);
            door_4_left.transform.Rotate(60, 0, 0);
            door_5_left.transform.Rotate(60, 0, 0);
            door_1_right.transform.Rotate(-60, 0, 0);
            door_2_right.transform.Rotate(-60, 0, 0);
            door_3_right.transform.Rotate(-60, 0, 0);
            door_4_right.transform.Rotate(-60, 0, 0);
            door_5_right.transform.Rotate(-60, 0, 0);
        }
    }
}

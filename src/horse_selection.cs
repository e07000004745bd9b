/*
 * Drives a four-horse selection screen whose state lives in PlayerPrefs: the key "horse_selection"
 * holds the shown horse (1 to 4), per-horse float keys hold speed, power and stamina, and "coins"
 * holds the balance. The left and right handlers move the camera target by 2 units and the index
 * by one. Update glides the camera toward that target and re-reads the stats into the three
 * sliders every frame, and it locks the next button behind a purchase for horses 2 to 4. Picking
 * an upgrade sets one of four flags and opens the purchase box, and purchase_button then spends
 * 200 coins on whichever flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class horse_selection : MonoBehaviour
{
    public GameObject car_1, car_2, car_3;
    /// <summary>
    /// Only its starting position is read, in Start, but Update moves Camera.main, so x, y and z
    /// match the moving camera only when main_cam is that same camera.
    /// </summary>
    public Camera main_cam;

    /// <summary>
    /// Target the camera glides toward; it is rebuilt from x, y and z on every step left or right.
    /// </summary>
    public Vector3 cam_pos;
    /// <summary>
    /// False until the first step; once true it stays true, and Update keeps lerping toward cam_pos
    /// every frame from then on.
    /// </summary>
    public bool pos;

    /// <summary>
    /// Logical camera position, read once from main_cam in Start and then changed only by 2 per
    /// step, so the step bounds test this value and not where the camera is mid-glide.
    /// </summary>
    float x, y, z;
    /// <summary>
    /// Lerp rate: with speed 1 each frame closes a deltaTime fraction of the remaining gap, e.g.
    /// about 1/60 at 60 fps, so the camera eases in and approaches cam_pos without a fixed arrival
    /// frame.
    /// </summary>
    private int speed = 1;

    /// <summary>
    /// Index of the shown horse, kept paired with "horse_selection": both start at 1, and each step
    /// changes temp and writes it back to that key.
    /// </summary>
    public int temp;

    public AudioSource horse_neigh;

    public Slider horse_speed, horse_power, horse_stamina;

    public Button next;

    public Text upgrade_text, purchase_text, horse_purchase_text;
    /// <summary>
    /// Upgrade choice awaiting purchase; each upgrade method sets its own flag and clears the other
    /// three, so at most one is true, and a step to another horse clears all four.
    /// </summary>
    bool seat, belt, shoe, shanta;

    /// <summary>
    /// out_of_coins is shown for two seconds at a time by the Out_of_coins coroutine.
    /// </summary>
    public GameObject purchase_box , horse_purchase_box, out_of_coins;
    // Use this for initialization

    void Start()
    {
        seat = false;
        belt = false;
        shoe = false;
        shanta = false;

        purchase_box.SetActive (false);

		next.interactable = true;

        horse_purchase_box.SetActive(false);

        // The screen always reopens on horse 1: the stored selection is reset here, while temp and
        // x start from matching points so that the index and the camera stay paired.
        PlayerPrefs.SetInt("horse_selection", 1);

        out_of_coins.SetActive(false);

        temp = 1;

        x = main_cam.transform.position.x;
        pos = false;
        y = main_cam.transform.position.y;
        z = main_cam.transform.position.z;

        // GetInt returns 0 for a missing key, so on the first run the four horses get their base
        // stats; "values" is then set to 1 so later loads keep upgraded stats instead of
        // overwriting them.
        if (PlayerPrefs.GetInt("values") == 0 )
        {
            PlayerPrefs.SetFloat("horse_1_speed", 9);
            PlayerPrefs.SetFloat("horse_1_max_speed", 12);
            PlayerPrefs.SetFloat("horse_1_power", 10);
            PlayerPrefs.SetFloat("horse_1_stamina", 8);

            PlayerPrefs.SetFloat("horse_2_speed", 10);
            PlayerPrefs.SetFloat("horse_2_max_speed", 13);
            PlayerPrefs.SetFloat("horse_2_power", 9);
            PlayerPrefs.SetFloat("horse_2_stamina", 11);

            PlayerPrefs.SetFloat("horse_3_speed", 11);
            PlayerPrefs.SetFloat("horse_3_max_speed", 14);
            PlayerPrefs.SetFloat("horse_3_power", 12);
            PlayerPrefs.SetFloat("horse_3_stamina", 10);

            PlayerPrefs.SetFloat("horse_4_speed", 12);
            PlayerPrefs.SetFloat("horse_4_max_speed", 15);
            PlayerPrefs.SetFloat("horse_4_power", 13);
            PlayerPrefs.SetFloat("horse_4_stamina", 14);

            PlayerPrefs.SetInt("values", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The UI is polled every frame rather than on change, so the sliders show stat changes
        // from purchase_button and the lock state from purchase_Horse on the next frame; a
        // selection outside 1 to 4 leaves the UI untouched.
        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            next.interactable = true;
            horse_purchase_box.SetActive(false);

            horse_speed.value = PlayerPrefs.GetFloat("horse_1_speed");

            horse_power.value = PlayerPrefs.GetFloat("horse_1_power");

            horse_stamina.value = PlayerPrefs.GetFloat("horse_1_stamina");
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            // Horses 2 to 4 start locked: the purchase box shows the price and next is disabled,
            // and both are undone when the stored purchase flag equals the string "true". These
            // prices match the amounts purchase_Horse deducts.
            next.interactable = false;
            horse_purchase_box.SetActive(true);
            horse_purchase_text.text = "1000";

            if(PlayerPrefs.GetString("purchase_horse_2") == "true")
            {
                horse_purchase_box.SetActive(false);
                next.interactable = true;
            }

            horse_speed.value = PlayerPrefs.GetFloat("horse_2_speed");

            horse_power.value = PlayerPrefs.GetFloat("horse_2_power");

            horse_stamina.value = PlayerPrefs.GetFloat("horse_2_stamina");
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            next.interactable = false;
            horse_purchase_box.SetActive(true);
            horse_purchase_text.text = "2000";

            if (PlayerPrefs.GetString("purchase_horse_3") == "true")
            {
                horse_purchase_box.SetActive(false);
                next.interactable = true;
            }

            horse_speed.value = PlayerPrefs.GetFloat("horse_3_speed");

            horse_power.value = PlayerPrefs.GetFloat("horse_3_power");

            horse_stamina.value = PlayerPrefs.GetFloat("horse_3_stamina");
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            next.interactable = false;
            horse_purchase_box.SetActive(true);
            horse_purchase_text.text = "3000";

            if (PlayerPrefs.GetString("purchase_horse_4") == "true")
            {
                horse_purchase_box.SetActive(false);
                next.interactable = true;
            }

            horse_speed.value = PlayerPrefs.GetFloat("horse_4_speed");

            horse_power.value = PlayerPrefs.GetFloat("horse_4_power");

            horse_stamina.value = PlayerPrefs.GetFloat("horse_4_stamina");
        }

        // Lerping from the current position means a press made mid-glide simply retargets the
        // motion smoothly.
        if (pos)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
                                                    cam_pos,
                                                     speed * Time.deltaTime);
        }


    }

    /// <summary>
    /// Steps to the previous horse: while x is below -1.5, x rises by 2 and the index falls by 1.
    /// Example: an x of -3.5 becomes -1.5, and a further press then does nothing because -1.5 is
    /// not below -1.5.
    /// </summary>
    public void car_left_cam()
    {
        // The neigh and the log run even when the bound blocks the step.
        horse_neigh.Play();
        Debug.Log(PlayerPrefs.GetInt("coins"));
        if (x < -1.5)
        {
            temp--;
            x = x + 2f;
            cam_pos = new Vector3(x, y, z);
            pos = true;
            PlayerPrefs.SetInt("horse_selection", temp);

            // A pending upgrade choice is dropped so it cannot be bought for the newly shown
            // horse, and the purchase box is closed.
            seat = false;
            belt = false;
            shoe = false;
            shanta = false;

            purchase_box.SetActive(false);

            // Refreshes the lock and sliders at once instead of waiting for the next Update.
            if (PlayerPrefs.GetInt("horse_selection") == 1)
            {
				next.interactable = true;
				horse_purchase_box.SetActive(false);

				horse_speed.value = PlayerPrefs.GetFloat("horse_1_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_1_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_1_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 2)
            {
				horse_purchase_box.SetActive(true);
				next.interactable = false;

				horse_purchase_text.text = "1000";

                if (PlayerPrefs.GetString("purchase_horse_2") == "true")
                {
                    horse_purchase_box.SetActive(false);
                    next.interactable = true;
                }

                horse_speed.value = PlayerPrefs.GetFloat("horse_2_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_2_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_2_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 3)
            {
				horse_purchase_box.SetActive(true);
				next.interactable = false;

				horse_purchase_text.text = "2000";

                if (PlayerPrefs.GetString("purchase_horse_3") == "true")
                {
                    horse_purchase_box.SetActive(false);
                    next.interactable = true;
                }

                horse_speed.value = PlayerPrefs.GetFloat("horse_3_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_3_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_3_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 4)
            {
				horse_purchase_box.SetActive(true);
				next.interactable = false;

				horse_purchase_text.text = "3000";

                if (PlayerPrefs.GetString("purchase_horse_4") == "true")
                {
                    horse_purchase_box.SetActive(false);
                    next.interactable = true;
                }

                horse_speed.value = PlayerPrefs.GetFloat("horse_4_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_4_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_4_stamina");
            }
        }
    }

    /// <summary>
    /// Steps to the next horse: while x is above -7.5, x falls by 2 and the index rises by 1.
    /// Example: an x of -5.5 becomes -7.5, and a further press is blocked. Only the sliders are
    /// refreshed here; the lock state and price follow from Update on the next frame.
    /// </summary>
    public void car_right_cam()
    {
        horse_neigh.Play();
        Debug.Log(PlayerPrefs.GetInt("coins"));
        if (x > -7.5f)
        {
            temp++;
            x = x - 2f;
            cam_pos = new Vector3(x, y, z);
            pos = true;
            PlayerPrefs.SetInt("horse_selection", temp);

            seat = false;
            belt = false;
            shoe = false;
            shanta = false;

            purchase_box.SetActive(false);

            if (PlayerPrefs.GetInt("horse_selection") == 1)
            {
                horse_speed.value = PlayerPrefs.GetFloat("horse_1_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_1_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_1_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 2)
            {
                horse_speed.value = PlayerPrefs.GetFloat("horse_2_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_2_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_2_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 3)
            {
                horse_speed.value = PlayerPrefs.GetFloat("horse_3_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_3_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_3_stamina");
            }
            else if (PlayerPrefs.GetInt("horse_selection") == 4)
            {
                horse_speed.value = PlayerPrefs.GetFloat("horse_4_speed");

                horse_power.value = PlayerPrefs.GetFloat("horse_4_power");

                horse_stamina.value = PlayerPrefs.GetFloat("horse_4_stamina");
            }
        }

    }

    /// <summary>
    /// Selects the seat upgrade for the shown horse and fills the label. The percentage is only
    /// label text; the change made on purchase is set in purchase_button, which is stamina +1. If
    /// the selection is outside 1 to 4, the box still opens but no flag is set.
    /// </summary>
    public void Seat_upgrade()
    {
        purchase_box.SetActive(true);
        belt = false;
        shoe = false;
        shanta = false;

        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            upgrade_text.text = "5%  stamina";
            seat = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            upgrade_text.text = "7%  stamina";
            seat = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            upgrade_text.text = "9%  stamina";
            seat = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            upgrade_text.text = "10%  stamina";
            seat = true;
        }

    }

    /// <summary>
    /// Belt is the only upgrade that purchase_button applies to two stats, stamina and power, each
    /// +1, at the same 200-coin price.
    /// </summary>
    public void Belt_upgrade()
    {
        purchase_box.SetActive(true);
        seat = false;
        shoe = false;
        shanta = false;

        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            upgrade_text.text = "5%  stamina 7% power";
            belt = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            upgrade_text.text = "3%  stamina 10% power";
            belt = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            upgrade_text.text = "7%  stamina 5% power";
            belt = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            upgrade_text.text = "10%  stamina 10% power";
            belt = true;
        }
    }

    /// <summary>
    /// On purchase, shoe maps to speed +1 in purchase_button, whatever percentage the label shows.
    /// </summary>
    public void Shoe_upgrade()
    {
        purchase_box.SetActive(true);
        seat = false;
        belt = false;
        shanta = false;
        
        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            upgrade_text.text = "5%  speed ";
            shoe = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            upgrade_text.text = "8%  speed ";
            shoe = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            upgrade_text.text = "5%  speed ";
            shoe = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            upgrade_text.text = "10%  speed ";
            shoe = true;
        }
    }

    /// <summary>
    /// On purchase, shanta maps to power +1 in purchase_button.
    /// </summary>
    public void Shanta_upgrade()
    {
        purchase_box.SetActive(true);
        seat = false;
        belt = false;
        shoe = false;

        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            upgrade_text.text = "5%  power ";
            shanta = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            upgrade_text.text = "6%  power ";
            shanta = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {
            upgrade_text.text = "8%  power ";
            shanta = true;
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {
            upgrade_text.text = "10%  power ";
            shanta = true;
        }
    }

    /// <summary>
    /// Spends 200 coins on the flagged upgrade for the shown horse. The balance is checked before
    /// the flags, so with 200 or more coins and no flag set nothing changes, while with fewer than
    /// 200 the out-of-coins message shows whatever is flagged. The box stays open and the flag
    /// stays set, so each press buys again. Example: horse 1 with stamina 8, 500 coins and seat
    /// flagged ends with stamina 9 and 300 coins.
    /// </summary>
    public void purchase_button()
    {

        if (PlayerPrefs.GetInt("horse_selection") == 1)
        {
            Debug.Log("horse_selected");

            if (PlayerPrefs.GetInt("coins") >= 200)
            {
                Debug.Log("more than 200");
                if (seat == true)
                {
                    Debug.Log("seat == true");
                    PlayerPrefs.SetFloat("horse_1_stamina", PlayerPrefs.GetFloat("horse_1_stamina") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (belt == true)
                {
                    Debug.Log("belt == true");

                    PlayerPrefs.SetFloat("horse_1_stamina", PlayerPrefs.GetFloat("horse_1_stamina") + 1);
                    PlayerPrefs.SetFloat("horse_1_power", PlayerPrefs.GetFloat("horse_1_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shoe == true)
                {
                    PlayerPrefs.SetFloat("horse_1_speed", PlayerPrefs.GetFloat("horse_1_speed") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shanta == true)
                {
                    PlayerPrefs.SetFloat("horse_1_power", PlayerPrefs.GetFloat("horse_1_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
            }
            else
            {
                // The coroutine is started by name, so this string must match the method name
                // Out_of_coins.
                StartCoroutine("Out_of_coins");
            }
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 2)
        {
            Debug.Log("horse_selected 2");

            if (PlayerPrefs.GetInt("coins") >= 200)
            {
                Debug.Log("more than 200 2");
                if (seat == true)
                {
                    Debug.Log("seat == true 2");

                    PlayerPrefs.SetFloat("horse_2_stamina", PlayerPrefs.GetFloat("horse_2_stamina") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (belt == true)
                {
                    PlayerPrefs.SetFloat("horse_2_stamina", PlayerPrefs.GetFloat("horse_2_stamina") + 1);
                    PlayerPrefs.SetFloat("horse_2_power", PlayerPrefs.GetFloat("horse_2_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shoe == true)
                {
                    PlayerPrefs.SetFloat("horse_2_speed", PlayerPrefs.GetFloat("horse_2_speed") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shanta == true)
                {
                    PlayerPrefs.SetFloat("horse_2_power", PlayerPrefs.GetFloat("horse_2_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
            }
            else
            {
                StartCoroutine("Out_of_coins");
            }
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 3)
        {

            if (PlayerPrefs.GetInt("coins") >= 200)
            {
                if (seat == true)
                {
                    PlayerPrefs.SetFloat("horse_3_stamina", PlayerPrefs.GetFloat("horse_3_stamina") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (belt == true)
                {

                    PlayerPrefs.SetFloat("horse_3_stamina", PlayerPrefs.GetFloat("horse_3_stamina") + 1);
                    PlayerPrefs.SetFloat("horse_3_power", PlayerPrefs.GetFloat("horse_3_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shoe == true)
                {
                    PlayerPrefs.SetFloat("horse_3_speed", PlayerPrefs.GetFloat("horse_3_speed") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shanta == true)
                {
                    PlayerPrefs.SetFloat("horse_3_power", PlayerPrefs.GetFloat("horse_3_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
            }
            else
            {
                StartCoroutine("Out_of_coins");
            }
        }
        else if (PlayerPrefs.GetInt("horse_selection") == 4)
        {

            if (PlayerPrefs.GetInt("coins") >= 200)
            {
                if (seat == true)
                {
                    PlayerPrefs.SetFloat("horse_4_stamina", PlayerPrefs.GetFloat("horse_4_stamina") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (belt == true)
                {

                    PlayerPrefs.SetFloat("horse_4_stamina", PlayerPrefs.GetFloat("horse_4_stamina") + 1);
                    PlayerPrefs.SetFloat("horse_4_power", PlayerPrefs.GetFloat("horse_4_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shoe == true)
                {
                    PlayerPrefs.SetFloat("horse_4_speed", PlayerPrefs.GetFloat("horse_4_speed") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
                else if (shanta == true)
                {
                    PlayerPrefs.SetFloat("horse_4_power", PlayerPrefs.GetFloat("horse_4_power") + 1);

                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);

                }
            }
            else
            {
                StartCoroutine("Out_of_coins");
            }
        }
    }

    /// <summary>
    /// Unlocks the shown horse if the balance covers its price, writing the string "true" that
    /// Update compares against. Each branch needs both the price and the matching selection, so
    /// every other case, including horse 1, lands in the else and shows the out-of-coins message.
    /// Example: with 2500 coins, horse 3 leaves 500 and is unlocked, while horse 4 shows the
    /// message.
    /// </summary>
    public void purchase_Horse()
    {

        if(PlayerPrefs.GetInt("coins") >= 1000 && PlayerPrefs.GetInt("horse_selection") == 2)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 1000);
            PlayerPrefs.SetString("purchase_horse_2", "true");
        }
        else if (PlayerPrefs.GetInt("coins") >= 2000 && PlayerPrefs.GetInt("horse_selection") == 3)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 2000);
            PlayerPrefs.SetString("purchase_horse_3", "true");
        }
        else if (PlayerPrefs.GetInt("coins") >= 3000 && PlayerPrefs.GetInt("horse_selection") == 4)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 3000);
            PlayerPrefs.SetString("purchase_horse_4", "true");
        }
        else
        {
            StartCoroutine("Out_of_coins");
        }
    }

    /// <summary>
    /// Shows the message for two seconds. WaitForSeconds counts scaled time, so the delay stretches
    /// if Time.timeScale is lowered.
    /// </summary>
    IEnumerator Out_of_coins()
    {
        out_of_coins.SetActive(true);

		yield return new WaitForSeconds(2f);

        out_of_coins.SetActive(false);
    }
}

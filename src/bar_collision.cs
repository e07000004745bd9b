using UnityEngine;

/// <summary>
/// Sits on a hurdle's bar and raises the static flag that instantiate_hurdle reads when the
/// player's horse hits the bar.
/// </summary>
public class bar_collision : MonoBehaviour {

    public static bool instantiate_hurdle;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Horse")
        {
            instantiate_hurdle = true;
        }
    }
}

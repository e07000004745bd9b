/*
 * Turns this object about its own up axis at 150 degrees per second, one way or the other, on each
 * frame a caller invokes Horizontal or Horizontal_left.
 */
using UnityEngine;

public class horse_controller : MonoBehaviour {
    GameObject horse;
    void Start()
    {
        horse = gameObject;
    }    
    void Update()
    {
    }
    public void Horizontal()
    {
        transform.Rotate(Vector3.up, 150 * Time.deltaTime);
    }
    public void Horizontal_left()
    {
        transform.Rotate(-Vector3.up, 150 * Time.deltaTime);
    }
}

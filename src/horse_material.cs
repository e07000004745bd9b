/*
 * Gives the horse's renderer the material at index horse_selection minus one, so selection 1 uses
 * horse_mat[0].
 */
using UnityEngine;

public class horse_material : MonoBehaviour
{
    public GameObject horse;
    public Material[] horse_mat;
    void Start()
    {
        horse.GetComponent<Renderer>().material = horse_mat[PlayerPrefs.GetInt("horse_selection") - 1];
    }
    void Update()
    {
    }
}

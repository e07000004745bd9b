// Stand-in for Unity's UI package: the members of Slider, Button and Text that the scripts set,
// kept for the host to read back. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

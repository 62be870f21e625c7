using UnityEngine;
using UnityEngine.UI;

public partial class Twinkle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The blink loop runs as a coroutine started once here; deactivating the object ends it.
        StartCoroutine(twinkle());
    }
}

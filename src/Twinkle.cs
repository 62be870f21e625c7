using System.Collections;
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

    [SerializeField] private float speed = 1f;

    /// <summary>
    /// Fades the Image in and out, from clear to opaque and back, speed times a second.
    /// </summary>
    private IEnumerator twinkle()
    {
        Image image = GetComponent<Image>();

        while (true)
        {
            Color color = image.color;
            color.a = Mathf.PingPong(Time.time * speed * 2f, 1f);
            image.color = color;
            yield return null;
        }
    }
}

using UnityEngine;

public class WaterBob : MonoBehaviour
{
    [SerializeField]
    private float height;
    [SerializeField]
    private float period;

    private Vector3 initialPosition;

    private float offset;
    /// <summary>
    /// Each object starts at a random point of the swell, so neighbours do not bob in step.
    /// </summary>
    private void Awake()
    {
        initialPosition = transform.localPosition;
        offset = Random.Range(0f, period);
    }

    /// <summary>
    /// Bobs up and down by height around its start, once every period seconds.
    /// </summary>
    private void Update()
    {
        float phase = (Time.time + offset) / period * 2f * Mathf.PI;
        transform.localPosition = initialPosition + Vector3.up * (Mathf.Sin(phase) * height);
    }
}

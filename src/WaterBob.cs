using UnityEngine;

public class WaterBob : MonoBehaviour
{
    [SerializeField]
    private float height;
    [SerializeField]
    private float period;

    private Vector3 initialPosition;

    private float offset;
    private void Awake()
    {
    }

    private void Update()
    {
    }
}

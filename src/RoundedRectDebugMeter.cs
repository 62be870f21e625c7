using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The debug menu's FPS meter: its label shows the frames per second, counted over half a second.
/// </summary>
public class RoundedRectDebugMeter : MonoBehaviour
{
    public static RoundedRectDebugMeter Instance;

    [SerializeField]
    private Text label;
    private int _frames;
    private float _time;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        _frames++;
        _time += Time.unscaledDeltaTime;
        if (_time < 0.5f) return;
        label.text = Mathf.RoundToInt(_frames / _time) + " FPS";
        _frames = 0;
        _time = 0f;
    }
}

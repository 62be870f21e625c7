using UnityEngine;

/// <summary>
/// T must be a MonoBehaviour, so the shared instance is a component on a GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static bool shuttingDown = false;
    private static System.Object _lock = new System.Object();

    private static T instance;
    public static T Instance => null;

    private void OnApplicationQuit()
    {
    }
    private void OnDestroy()
    {
    }
}

/*
 * Gives lazy access to one T per type: Instance returns the cached T, else one found in the loaded
 * scenes, else a new GameObject carrying a T that survives scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Static per closed generic type, so each T has its own flag; nothing here resets it.
    /// </summary>
    private static bool shuttingDown = false;
    private static System.Object _lock = new System.Object();

    private static T instance;
    /// <summary>
    /// The scene's T, else a new GameObject that carries one; null once the application quits.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (shuttingDown)
            {
                return null;
            }

            // The lock serializes the find-or-create step, so concurrent callers share one result.
            lock (_lock)
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        // A type named Game gives an object named "Game (Singleton)"; only an
                        // object created here is kept across loads.
                        var singletonObject = new GameObject(typeof(T).Name + " (Singleton)");
                        instance = singletonObject.AddComponent<T>();
                        DontDestroyOnLoad(singletonObject);
                    }
                }
                return instance;
            }
        }
    }

    private void OnApplicationQuit()
    {
        shuttingDown = true;
    }
    /// <summary>
    /// Destroying the component, including on scene unload, also sets the flag, after which
    /// Instance returns null.
    /// </summary>
    private void OnDestroy()
    {
        shuttingDown = true;
    }
}

/*
 * Turns the object after each frame's movement so its forward axis points toward the main camera,
 * using the up vector passed to SetReference.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public bool useUIPerspective;
    private Camera cam;
    private Vector3 _up;

    private void Start()
    {
        if(!useUIPerspective)
            cam = Camera.main;
    }

    public void SetReference(Vector3 up)
    {
        _up = up;
    }

    private void LateUpdate()
    {
        if (Camera.main != null) transform.rotation = Quaternion.LookRotation(Camera.main.transform.position - transform.position, _up);
    }
}

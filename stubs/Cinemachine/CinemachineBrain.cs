// Stand-in for Cinemachine (Unity's virtual-camera package), written from this game's calls: CinemachineBrain, which
// sits on the main camera and, each frame after LateUpdate, puts that camera where the live virtual camera is (the
// enabled one on an active object with the highest Priority) with its lens. Cuts only: this game reads no blend.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineVirtualCamera ActiveVirtualCamera => CinemachineCore.Live();

        void OnEnable() => CinemachineCore.Enabled(this);
        void OnDisable() => CinemachineCore.Disabled(this);

        internal void Apply(CinemachineVirtualCamera live)
        {
            if (live == null) return;
            var state = live.State;
            transform.position = state.FinalPosition;
            transform.rotation = state.FinalOrientation;

            var cam = GetComponent<Camera>();
            if (cam == null) return;
            cam.fieldOfView = state.Lens.FieldOfView;
            cam.nearClipPlane = state.Lens.NearClipPlane;
            cam.farClipPlane = state.Lens.FarClipPlane;
            if (cam.orthographic) cam.orthographicSize = state.Lens.OrthographicSize;
        }
    }
}

// Stand-in for Cinemachine (Unity's virtual-camera package), written from this game's calls: CinemachineVirtualCamera
// (m_Lens, Follow, LookAt, Priority, State, ForceCameraPosition, the stage components) and the per-frame update that
// the brains read.
//
// This game names no body stage (no Transposer and the like), so a virtual camera keeps the position of its own
// transform (Cinemachine's "do nothing" body); Follow is held for the game but moves nothing by itself. Its
// orientation looks at LookAt when one is set, else it is the transform's rotation. The noise stage
// (CinemachineBasicMultiChannelPerlin) then shakes the result.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = LensSettings.Default;
        public int m_Priority = 10;
        public Transform m_Follow;
        public Transform m_LookAt;

        CameraState _state = CameraState.Default;
        bool _stateValid;
        long _enabledOrder;

        public int Priority { get => m_Priority; set => m_Priority = value; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }
        public Transform LookAt { get => m_LookAt; set => m_LookAt = value; }

        // CinemaCameraController sets and reads fieldOfView on its shots alongside Follow/LookAt/Priority: the lens'.
        public float fieldOfView { get => m_Lens.FieldOfView; set => m_Lens.FieldOfView = value; }

        public CameraState State
        {
            get
            {
                if (!_stateValid) UpdateCameraState(0f);
                return _state;
            }
        }

        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponent<T>();

        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            var existing = GetComponent<T>();
            return existing != null ? existing : gameObject.AddComponent<T>();
        }

        // Puts the camera at pos looking along rot now; a LookAt target still turns it on the next update.
        public void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
            _state.RawPosition = pos;
            _state.RawOrientation = rot;
            _state.PositionCorrection = Vector3.zero;
            _state.OrientationCorrection = Quaternion.identity;
            _state.Lens = m_Lens;
            _stateValid = true;
        }

        void OnEnable()
        {
            CinemachineCore.Enabled(this);
            _enabledOrder = CinemachineCore.NextOrder();
        }

        void OnDisable() => CinemachineCore.Disabled(this);

        internal long EnabledOrder => _enabledOrder;

        internal void UpdateCameraState(float deltaTime)
        {
            var pos = transform.position;
            var rot = transform.rotation;
            if (m_LookAt != null)
            {
                var dir = m_LookAt.position - pos;
                if (dir.sqrMagnitude > 1e-8f)
                {
                    var up = Mathf.Abs(Vector3.Dot(dir.normalized, Vector3.up)) > 0.9999f ? rot * Vector3.up : Vector3.up;
                    rot = Quaternion.LookRotation(dir, up);
                    transform.rotation = rot;
                }
            }

            _state.Lens = m_Lens;
            _state.RawPosition = pos;
            _state.RawOrientation = rot;
            _state.PositionCorrection = Vector3.zero;
            _state.OrientationCorrection = Quaternion.identity;

            var noise = GetComponent<CinemachineBasicMultiChannelPerlin>();
            if (noise != null && noise.enabled)
                noise.MutateCameraState(ref _state, deltaTime);
            _stateValid = true;
        }
    }

    // The stages a virtual camera carries (here only the noise stage); they live on the virtual camera's object.
    public abstract class CinemachineComponentBase : MonoBehaviour
    {
    }

    // The per-frame pass after LateUpdate: every live virtual camera computes its state, then each brain picks its
    // live camera and drives its Unity camera.
    internal static class CinemachineCore
    {
        static readonly List<CinemachineVirtualCamera> _cameras = new List<CinemachineVirtualCamera>();
        static readonly List<CinemachineBrain> _brains = new List<CinemachineBrain>();
        static long _order;

        static CinemachineCore()
        {
            StandIn.Engine.AfterLateUpdate += Tick;
            StandIn.Engine.Resetting += () => { _cameras.Clear(); _brains.Clear(); };
        }

        internal static long NextOrder() => ++_order;
        internal static void Enabled(CinemachineVirtualCamera vcam) { if (!_cameras.Contains(vcam)) _cameras.Add(vcam); }
        internal static void Disabled(CinemachineVirtualCamera vcam) => _cameras.Remove(vcam);
        internal static void Enabled(CinemachineBrain brain) { if (!_brains.Contains(brain)) _brains.Add(brain); }
        internal static void Disabled(CinemachineBrain brain) => _brains.Remove(brain);

        // The enabled camera on an active object with the highest Priority; the most recently enabled wins a tie.
        internal static CinemachineVirtualCamera Live()
        {
            CinemachineVirtualCamera best = null;
            foreach (var vcam in _cameras)
            {
                if (vcam == null || !vcam.isActiveAndEnabled) continue;
                if (best == null || vcam.Priority > best.Priority
                    || (vcam.Priority == best.Priority && vcam.EnabledOrder > best.EnabledOrder))
                    best = vcam;
            }
            return best;
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (var vcam in _cameras.ToArray())
                if (vcam != null && vcam.isActiveAndEnabled) vcam.UpdateCameraState(dt);
            foreach (var brain in _brains.ToArray())
                if (brain != null && brain.isActiveAndEnabled) brain.Apply(Live());
        }
    }
}

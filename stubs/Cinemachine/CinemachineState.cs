// Stand-in for Cinemachine (Unity's virtual-camera package), written from this game's calls: the lens a virtual camera
// carries (m_Lens.FieldOfView) and the camera state it answers (State.RawPosition, State.RawOrientation).
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;

        public static LensSettings Default => new LensSettings(40f, 10f, 0.1f, 5000f);

        public LensSettings(float verticalFOV, float orthographicSize, float nearClip, float farClip)
        {
            FieldOfView = verticalFOV;
            OrthographicSize = orthographicSize;
            NearClipPlane = nearClip;
            FarClipPlane = farClip;
        }
    }

    public struct CameraState
    {
        public LensSettings Lens;
        public Vector3 RawPosition;
        public Quaternion RawOrientation;
        // What the noise stage adds on top of the raw pose.
        public Vector3 PositionCorrection;
        public Quaternion OrientationCorrection;

        public Vector3 FinalPosition => RawPosition + PositionCorrection;
        public Quaternion FinalOrientation => RawOrientation * OrientationCorrection;

        public static CameraState Default => new CameraState
        {
            Lens = LensSettings.Default,
            RawOrientation = Quaternion.identity,
            OrientationCorrection = Quaternion.identity,
        };
    }
}

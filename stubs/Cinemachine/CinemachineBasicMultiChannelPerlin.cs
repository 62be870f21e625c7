// Stand-in for Cinemachine (Unity's virtual-camera package), written from this game's calls: the noise stage
// CinemachineBasicMultiChannelPerlin (m_AmplitudeGain, m_FrequencyGain). The game sets no noise profile, so the stage
// carries one fixed profile: Perlin noise on each position and rotation axis, scaled by the amplitude gain, its time
// running at the frequency gain. A zero amplitude gain gives no shake.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        // The fixed profile: per-axis frequencies (cycles a second at gain 1) and amplitudes at gain 1.
        static readonly Vector3 PositionFrequency = new Vector3(1.1f, 1.3f, 0.9f);
        static readonly Vector3 RotationFrequency = new Vector3(1.2f, 0.8f, 1.0f);
        const float PositionAmplitude = 0.05f;   // world units
        const float RotationAmplitude = 1.0f;    // degrees

        // The game sets no profile, so an unconfigured stage starts still (amplitude 0) rather than shaking.
        public float m_AmplitudeGain = 0f;
        public float m_FrequencyGain = 1f;

        float _time;

        internal void MutateCameraState(ref CameraState state, float deltaTime)
        {
            _time += deltaTime * m_FrequencyGain;
            if (m_AmplitudeGain == 0f) return;

            float seed = (GetInstanceID() & 0xff) * 7.31f;
            var pos = new Vector3(
                Channel(_time * PositionFrequency.x, seed + 1.7f),
                Channel(_time * PositionFrequency.y, seed + 13.3f),
                Channel(_time * PositionFrequency.z, seed + 29.9f)) * (PositionAmplitude * m_AmplitudeGain);
            var rot = new Vector3(
                Channel(_time * RotationFrequency.x, seed + 41.1f),
                Channel(_time * RotationFrequency.y, seed + 57.7f),
                Channel(_time * RotationFrequency.z, seed + 73.3f)) * (RotationAmplitude * m_AmplitudeGain);

            // The position shake is in the camera's own frame.
            state.PositionCorrection += state.RawOrientation * pos;
            state.OrientationCorrection = state.OrientationCorrection * Quaternion.Euler(rot);
        }

        // Perlin noise centred on zero, in -1..1.
        static float Channel(float t, float seed) => Mathf.PerlinNoise(t, seed) * 2f - 1f;
    }
}

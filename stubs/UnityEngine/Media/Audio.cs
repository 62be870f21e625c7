// Stand-in for UnityEngine (Unity's engine API, audio module), written from this game's calls: AudioClip,
// AudioSource (its play state; nothing is heard), AudioRolloffMode, and UnityEngine.Audio's AudioMixer (exposed
// parameters kept by name) and AudioMixerSnapshot.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public sealed class AudioClip : Object
    {
        float _length;

        public float length => _length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, _length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    // Plays in unscaled game time (audio does not slow with Time.timeScale): after Play, isPlaying holds for the
    // clip's length divided by the pitch, or until Stop; a looping source plays until stopped. A disabled source
    // or inactive object is not playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        bool _playing;
        bool _paused;
        float _startedAt;     // unscaled time at which the clip's start would have played
        float _pausedAt;
        float _oneShotsUntil = float.NegativeInfinity;

        static float Now => Time.unscaledTime;
        float Rate => Mathf.Abs(pitch);
        float Duration => clip == null ? 0f : Rate > 0f ? clip.length / Rate : float.PositiveInfinity;

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                bool main = _playing && !_paused && clip != null && (loop || Now - _startedAt < Duration);
                return main || Now < _oneShotsUntil;
            }
        }

        // The play position in the clip, in seconds.
        public float time
        {
            get
            {
                if (!_playing || clip == null) return 0f;
                float elapsed = ((_paused ? _pausedAt : Now) - _startedAt) * Rate;
                if (loop && clip.length > 0f) return elapsed % clip.length;
                return Mathf.Min(elapsed, clip.length);
            }
            set
            {
                float at = Rate > 0f ? value / Rate : 0f;
                _startedAt = (_paused ? _pausedAt : Now) - at;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            _paused = false;
            _startedAt = Now;
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
            _oneShotsUntil = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (!_playing || _paused) return;
            _paused = true;
            _pausedAt = Now;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _paused = false;
            _startedAt += Now - _pausedAt;
        }

        // Plays the clip over whatever plays; it counts in isPlaying until it ends.
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            float end = Now + (Rate > 0f ? clip.length / Rate : float.PositiveInfinity);
            _oneShotsUntil = Math.Max(_oneShotsUntil, end);
        }
    }
}

namespace UnityEngine.Audio
{
    // Exposed parameters by name: GetFloat answers false for one never set.
    public class AudioMixer : Object
    {
        Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }

    public class AudioMixerSnapshot : Object
    {
    }
}

// Stand-in for UnityEngine (Unity's engine API, particle module), written from this game's calls: ParticleSystem with
// its main module (duration, loop, scalingMode), its play state (no particles are simulated) and
// ParticleSystemScalingMode.
namespace UnityEngine
{
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }

    // After Play, isPlaying holds for main.duration seconds of game time (Time.time), or until Stop when looping.
    public sealed class ParticleSystem : Component
    {
        float _duration = 5f;
        bool _loop = true;
        ParticleSystemScalingMode _scalingMode = ParticleSystemScalingMode.Local;
        bool _playing;
        float _startedAt;

        // A view of the system's settings: setting a property through a copy writes to the system.
        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public float duration { get => _system._duration; set => _system._duration = value; }
            public bool loop { get => _system._loop; set => _system._loop = value; }
            public ParticleSystemScalingMode scalingMode { get => _system._scalingMode; set => _system._scalingMode = value; }
        }

        public MainModule main => new MainModule(this);

        public bool isPlaying => _playing && gameObject.activeInHierarchy && (_loop || Time.time - _startedAt < _duration);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system._playing = true;
                system._startedAt = Time.time;
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren)) system._playing = false;
        }

        ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}

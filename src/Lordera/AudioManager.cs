/*
 * Plays the looping main music and hands out pooled AudioSources for sound effects. Three pools
 * (plain, time and 3D) share one map from each source to the effect it last served, and that map
 * drives limit counting, taking over the oldest source and stopping sources. The sound and music
 * switches set 0 or 1 multipliers. Awake must run Init before Start, since Start scales the music
 * volume captured there.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace Lordera
{
	public class AudioManager : MonoBehaviour
	{
		public AudioMixerSnapshot[] snapshots;

		public AudioMixer mixer;

		public AudioSource music;

		public AudioSource ambient;

		public AudioClip main;

		/// <summary>
		/// Set in Awake, so a later AudioManager replaces an earlier one.
		/// </summary>
		public static AudioManager Instance;

		private GameObject sourcesGO;

		private List<AudioSource> audioSources;

		private List<AudioSource> timeAudioSources;

		private List<AudioSource> audioSources3D;

		/// <summary>
		/// Entries are overwritten on reuse and never removed, so a source counts only toward its
		/// latest effect.
		/// </summary>
		private Dictionary<AudioSource, SoundEffect> sourceEffectMap;

		private Tween stopMusicTween;

		private Tween startMusicTween;

		private float soundVolume;

		private float musicVolume;

		private float defaultMusicVolume;

		public float musicFadeVolume;

		private Camera _cam;

		/// <summary>
		/// Example: inspector volume 0.6 with music on gives 0.6; with music off it gives 0.
		/// </summary>
		private float FinalMusicVolume
		{
			get
			{
				return defaultMusicVolume * musicVolume;
			}
		}

		private void OnEnable()
		{
			GameEvents.onSoundChanged += OnSoundStateChanged;
		}

		private void OnDisable()
		{
			GameEvents.onSoundChanged -= OnSoundStateChanged;
		}

		private void Awake()
		{
			Instance = this;
			Init();
		}

		public bool IsMusicMuted()
		{
			return musicVolume <= 0f;
		}

		private void Init()
		{
			sourcesGO = new GameObject("Sources");
			sourcesGO.transform.SetParent(transform);
			audioSources = new List<AudioSource>();
			timeAudioSources = new List<AudioSource>();
			audioSources3D = new List<AudioSource>();
			sourceEffectMap = new Dictionary<AudioSource, SoundEffect>();
			soundVolume = 1f;
			musicVolume = 1f;
			// Captured before any switch changes music.volume; later volumes always scale this
			// value.
			defaultMusicVolume = music.volume;
		}

		/// <summary>
		/// The save's switches, then the main music, looping.
		/// </summary>
		private void Start()
		{
			OnSoundStateChanged(Var.GetSoundsEnabled());
			OnMusicStateChanged(Var.GetMusicEnabled());
			music.clip = main;
			music.loop = true;
			music.Play();
		}

		private void UpdateMusicVolume()
		{
			music.volume = FinalMusicVolume;
		}

		public void OnSoundStateChanged(bool state)
		{
			soundVolume = state ? 1f : 0f;
			// Switching on restarts nothing; soundVolume is only read through GetSoundVolume.
			if (!state)
			{
				// Switched off: what still plays stops at once.
				foreach (AudioSource source in sourceEffectMap.Keys)
				{
					source.Stop();
				}
			}
		}

		public void OnMusicStateChanged(bool state)
		{
			musicVolume = state ? 1f : 0f;
			UpdateMusicVolume();
		}

		public float GetSoundVolume()
		{
			return soundVolume;
		}

		public AudioSource GetFreeAudioSource(SoundEffect effect)
		{
			return GetFreeAudioSource(effect, audioSources);
		}

		public bool IsBelowConcurrentLimit(SoundEffect effect)
		{
			int playing = 0;
			foreach (KeyValuePair<AudioSource, SoundEffect> pair in sourceEffectMap)
			{
				if (pair.Value == effect && pair.Key.isPlaying)
				{
					playing++;
				}
			}
			// With a limit of 3 and three sources playing, 3 < 3 is false and the oldest source
			// gets reused; a limit of 0 or less is never below.
			return playing < effect.concurrentLimit;
		}

		/// <summary>
		/// The source of effect furthest into its clip.
		/// </summary>
		public AudioSource GetOldestSource(SoundEffect effect)
		{
			AudioSource oldest = null;
			foreach (KeyValuePair<AudioSource, SoundEffect> pair in sourceEffectMap)
			{
				// time is the playback position, so the source furthest into its clip wins.
				// Returns null when no source of the effect is playing.
				if (pair.Value == effect && pair.Key.isPlaying && (oldest == null || pair.Key.time > oldest.time))
				{
					oldest = pair.Key;
				}
			}
			return oldest;
		}

		public AudioSource GetFreeAudioSource3D(SoundEffect effect)
		{
			return GetFreeAudioSource(effect, audioSources3D);
		}

		/// <summary>
		/// Past the effect's concurrent limit its oldest source is taken over; otherwise an idle source
		/// of the pool, or a new one.
		/// </summary>
		private AudioSource GetFreeAudioSource(SoundEffect effect, List<AudioSource> pool)
		{
			if (!IsBelowConcurrentLimit(effect))
			{
				// The returned source is still playing; its map entry already names this effect.
				return GetOldestSource(effect);
			}
			// Only this pool is searched; idle sources in the other pools are not borrowed.
			AudioSource source = pool.Find(item => !item.isPlaying);
			if (source == null)
			{
				source = sourcesGO.AddComponent<AudioSource>();
				pool.Add(source);
			}
			sourceEffectMap[source] = effect;
			return source;
		}

		public AudioSource GetFreeTimeAudioSource(SoundEffect effect)
		{
			return GetFreeAudioSource(effect, timeAudioSources);
		}

		public void StopAllSourcesOfEffect(SoundEffect effect)
		{
			// Covers every pool, and the effect's sources in all pools.
			foreach (KeyValuePair<AudioSource, SoundEffect> pair in sourceEffectMap)
			{
				if (pair.Value == effect)
				{
					pair.Key.Stop();
				}
			}
		}

		public void ChangeMusic(float duration, float fade, AudioClip clip)
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
		}

		private void ClearReferences()
		{
		}

		private void Update()
		{
		}
	}
}

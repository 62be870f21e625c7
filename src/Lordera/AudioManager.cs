using System.Collections.Generic;
using DG.Tweening;
using UI;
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
		/// Static, so every AudioManager in the process shares this one value.
		/// </summary>
		public static AudioManager Instance;

		private GameObject sourcesGO;

		private List<AudioSource> audioSources;

		private List<AudioSource> timeAudioSources;

		private List<AudioSource> audioSources3D;

		/// <summary>
		/// Keyed by the player itself, so each AudioSource maps to at most one SoundEffect.
		/// </summary>
		private Dictionary<AudioSource, SoundEffect> sourceEffectMap;

		private Tween stopMusicTween;

		private Tween startMusicTween;

		private float soundVolume;

		private float musicVolume;

		private float defaultMusicVolume;

		public float musicFadeVolume;

		private Camera _cam;

		private float FinalMusicVolume
		{
			get
			{
				return 0f;
			}
		}

		private void OnEnable()
		{
		}

		/// <summary>
		/// Unity calls Awake before OnEnable, and both before Start, so anything Start reads must
		/// already be set up here.
		/// </summary>
		private void Awake()
		{
		}

		public bool IsMusicMuted()
		{
			return false;
		}

		private void Init()
		{
		}

		private void Start()
		{
		}

		private void UpdateMusicVolume()
		{
		}

		public void OnSoundStateChanged(bool state)
		{
		}

		public void OnMusicStateChanged(bool state)
		{
		}

		public float GetSoundVolume()
		{
			return 0f;
		}

		public AudioSource GetFreeAudioSource(SoundEffect effect)
		{
			return null;
		}

		public bool IsBelowConcurrentLimit(SoundEffect effect)
		{
			return false;
		}

		public AudioSource GetOldestSource(SoundEffect effect)
		{
			return null;
		}

		public AudioSource GetFreeAudioSource3D(SoundEffect effect)
		{
			return null;
		}

		public AudioSource GetFreeTimeAudioSource(SoundEffect effect)
		{
			return null;
		}

		public void StopAllSourcesOfEffect(SoundEffect effect)
		{
		}

		public void ChangeMusic(float duration, float fade, AudioClip clip)
		{
		}

		/// <summary>
		/// Matches the SceneManager.sceneLoaded delegate signature, so Unity calls it only while it
		/// is subscribed to that event.
		/// </summary>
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

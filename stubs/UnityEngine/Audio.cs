// Stand-in for the Unity engine: audio sources, clips and the listener; nothing is heard, sources keep their settings and play state.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public float spatialBlend;
		public float minDistance = 1f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		[NonSerialized] bool playing;

		// True from Play/PlayDelayed until Stop (no clip ever runs out here).
		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void PlayDelayed(float delay)
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}
	}
}

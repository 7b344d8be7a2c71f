// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): nothing sounds; isPlaying follows Play/Stop and the clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip() { }
		public float length { get; internal set; }
		// A blank clip of lengthSamples at frequency: it lasts lengthSamples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		bool playing;
		float startTime;

		// A clip "plays" for its length in real time (a blank clip for the frame it started in), a looping one until stopped.
		public bool isPlaying
		{
			get
			{
				if (!isActiveAndEnabled) return false;
				if (!playing || clip == null) return false;
				return loop || Time.realtimeSinceStartup - startTime <= clip.length;
			}
		}

		public void Play()
		{
			playing = clip != null && isActiveAndEnabled;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }
	}
}

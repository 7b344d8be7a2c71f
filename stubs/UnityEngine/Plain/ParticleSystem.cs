// Stand-in for Unity's ParticleSystem: keeps its settings and play state; no particles are made.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}

// Stand-in for Unity's ParticleSystem: keeps its settings; no particles are made.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;

		public void Play() { }
		public void Stop() { }
	}
}

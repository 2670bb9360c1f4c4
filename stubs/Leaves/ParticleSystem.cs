// Stand-in for Unity's ParticleSystem: no particles, only its play state. Play and Stop act on the
// systems below it too, as Unity's do; a system plays until stopped.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing, emitting = true;

		public bool isPlaying => playing;

		// Made on each access, so it always writes through to this system (a copied component too).
		public EmissionModule emission => new EmissionModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}

		public void Play()
		{
			foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.playing = true;
		}

		public void Stop()
		{
			foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.playing = false;
		}
	}
}

// Stand-in for Unity's ParticleSystem: no particles, only its play state. Play and Stop act on the
// systems below it too, as Unity's do; a looping system plays until stopped, another for its duration.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 5f, time;
		public bool loop = true;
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
			foreach (var p in GetComponentsInChildren<ParticleSystem>()) { p.playing = false; p.time = 0f; }
		}

		protected internal override void EngineTick(float dt)
		{
			if (!playing || (time += dt) < duration) return;
			if (loop && duration > 0f) time %= duration;
			else { playing = false; time = 0f; }
		}
	}
}

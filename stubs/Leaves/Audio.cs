// Stand-in for Unity's audio: AudioSource, AudioClip and AudioListener. Nothing is heard; a source keeps
// its clip's play position, in unscaled time (sound does not slow with Time.timeScale). A source that
// plays on awake starts playing as it is enabled on an active object (created, instantiated or activated).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length; // seconds; the host sets it
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, playOnAwake;
		bool playing;

		public bool isPlaying => playing && clip != null;

		public void Play()
		{
			if (playing) time = 0f;
			playing = clip != null;
		}

		internal override void Sync()
		{
			if (!CanSync) return;
			bool want = on && go.activeInHierarchy;
			if (want && !enableSent && playOnAwake) Play();
			enableSent = want;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		protected internal override void EngineTick(float dt)
		{
			if (!isPlaying) return;
			time += Time.unscaledDeltaTime * pitch;
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}
}

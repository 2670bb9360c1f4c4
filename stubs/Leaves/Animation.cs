// Stand-in for Unity's animation: Animation (legacy), AnimationState, AnimationClip, AnimationEvent, WrapMode,
// Animator and AnimatorStateInfo. Nothing is posed; they keep what plays and for how long, and call the
// clip's animation events (Engine.Send of functionName) when the playing time passes them.
// Host: Animation.AddClip(clip, name); Animator.AddClip(clip, stateName) (the first state added is the
// default state, playing from the start) and Animator.AddTransition(boolName, value, stateName), the state
// that SetBool enters when it changes that bool to that value.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();

		// Moves a playing time on by dt, calling the events passed ([from, to), the end included when it
		// is reached); a looping clip wraps. False once a clip that does not loop has ended.
		internal bool Advance(GameObject go, ref float time, float dt)
		{
			float to = time + dt;
			if (wrapMode == WrapMode.Loop && length > 0f)
			{
				while (to >= length) { Fire(go, time, length, false); time = 0f; to -= length; }
				Fire(go, time, to, false);
				time = to;
				return true;
			}
			bool end = to >= length;
			Fire(go, time, end ? length : to, end);
			time = to;
			return !end;
		}

		void Fire(GameObject go, float from, float to, bool last)
		{
			foreach (var e in events.ToArray())
				if (e.time >= from && (e.time < to || last && e.time <= to)) Engine.Send(go, e.functionName);
		}
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip playing;
		float time;
		int plays;

		public bool isPlaying => playing != null;

		public AnimationState this[string name]
		{
			get
			{
				foreach (var s in states) if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() => Begin(clip);

		public bool Play(string animation)
		{
			var s = this[animation];
			if (s == null) Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
			return s != null && Begin(s.clip);
		}

		bool Begin(AnimationClip c)
		{
			if (c == null) return false;
			playing = c;
			time = 0f;
			plays++;
			return true;
		}

		public void Stop() => playing = null;

		protected internal override void EngineTick(float dt)
		{
			if (playing == null) return;
			int p = plays;
			float t = time;
			bool on = playing.Advance(gameObject, ref t, dt);
			if (p != plays) return; // an event started another clip
			time = t;
			if (!on) playing = null;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => name == this.name;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
		List<(string name, bool value, string state)> transitions = new List<(string, bool, string)>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state;
		AnimationClip clip;
		float time, clipTime;
		bool done;
		int plays;

		public void AddClip(AnimationClip clip, string stateName)
		{
			states[stateName] = clip;
			if (state == null) Play(stateName, 0, 0f);
		}

		public void AddTransition(string boolName, bool value, string stateName) => transitions.Add((boolName, value, stateName));

		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (!states.TryGetValue(stateName, out var c))
			{
				Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
				return;
			}
			state = stateName;
			clip = c;
			time = clipTime = normalizedTime * c.length;
			done = false;
			plays++;
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

		public void SetBool(string name, bool value)
		{
			bool old = GetBool(name);
			bools[name] = value;
			if (old == value) return;
			foreach (var t in transitions)
				if (t.name == name && t.value == value) { Play(t.state, 0, 0f); break; }
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float len = clip != null ? clip.length : 0f;
			return new AnimatorStateInfo { name = state, length = len, normalizedTime = len > 0f ? time / len : 0f };
		}

		protected internal override void EngineTick(float dt)
		{
			if (clip == null) return;
			dt *= speed;
			time += dt;
			if (done) return;
			int p = plays;
			float t = clipTime;
			bool on = clip.Advance(gameObject, ref t, dt);
			if (p != plays) return;
			clipTime = t;
			done = !on;
		}
	}
}

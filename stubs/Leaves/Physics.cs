// Stand-in for Unity's physics: Physics (Linecast, Raycast, triggers, stepping), Collider, SphereCollider,
// BoxCollider, Rigidbody and RaycastHit. A collider is a sphere or a box around its transform (a box keeps
// its rotation for rays and spheres; two boxes test their world bounds). Scale is the product of the
// localScales up the hierarchy. There are no collision responses, only trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		// AddForce acts over one fixed step, 0.02 s as in Unity's default settings.
		internal const float FixedStep = 0.02f;
		static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		public static bool Linecast(Vector3 start, Vector3 end)
		{
			Vector3 d = end - start;
			float len = d.magnitude;
			return len > 0f && Cast(start, d / len, len, out _);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) =>
			Cast(ray.origin, ray.direction.normalized, maxDistance, out hitInfo);

		// Nearest collider that the ray enters within max; a ray starting inside a collider does not hit it.
		// A collider's shape is worked out once a frame, and again if it moves.
		static bool Cast(Vector3 o, Vector3 d, float max, out RaycastHit hit)
		{
			hit = default;
			float best = max;
			foreach (var c in Engine.Active<Collider>())
			{
				if (c.gameObject.layer == 2) continue; // layer 2: Ignore Raycast
				if (c.frame != Time.frameCount || c.at != c.transform.position) c.Prepare();
				float t = c.Enter(o, d);
				if (t >= 0f && t <= best) { best = t; hit.collider = c; }
			}
			if (hit.collider == null) return false;
			hit.point = o + d * best;
			return true;
		}

		// Frame step: moves the rigidbodies, then sends OnTriggerEnter to both objects of each pair that
		// started to overlap and OnTriggerStay while it goes on. A pair needs a trigger and a Rigidbody.
		internal static void EngineStep(float dt)
		{
			foreach (var body in Engine.Active<Rigidbody>()) body.Step(dt);
			var cs = new List<Collider>();
			foreach (var c in Engine.Active<Collider>()) { c.Prepare(); cs.Add(c); }
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					if (!a.isTrigger && !b.isTrigger || (object)a.body == b.body || !Overlap(a, b)) continue;
					now.Add((a, b));
				}
			var before = pairs;
			pairs = now;
			foreach (var (a, b) in now)
			{
				string msg = before.Contains((a, b)) || before.Contains((b, a)) ? "OnTriggerStay" : "OnTriggerEnter";
				Engine.Send(a.gameObject, msg, b);
				Engine.Send(b.gameObject, msg, a);
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) return false;
			if (a is SphereCollider) return (b.Closest(a.c) - a.c).sqrMagnitude <= a.r * a.r;
			if (b is SphereCollider) return (a.Closest(b.c) - b.c).sqrMagnitude <= b.r * b.r;
			return true;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var b = t.GetComponent<Rigidbody>();
					if (b != null) return b;
				}
				return null;
			}
		}

		// World shape, worked out by Prepare: centre c, radius r (sphere), axes and half sizes h (box),
		// bounds min/max, the rigidbody it belongs to, and the frame and position it was worked out at.
		internal Vector3 c, h, ax, ay, az, min, max, at = new Vector3(float.NaN, 0f, 0f);
		internal float r;
		internal int frame;
		internal Rigidbody body;

		internal void Prepare()
		{
			Vector3 s = Vector3.one;
			for (var t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			ax = transform.TransformDirection(1f, 0f, 0f);
			ay = transform.TransformDirection(0f, 1f, 0f);
			az = transform.TransformDirection(0f, 0f, 1f);
			body = attachedRigidbody;
			at = transform.position;
			frame = Time.frameCount;
			Shape(s);
			Vector3 e = new Vector3(
				Mathf.Abs(ax.x) * h.x + Mathf.Abs(ay.x) * h.y + Mathf.Abs(az.x) * h.z,
				Mathf.Abs(ax.y) * h.x + Mathf.Abs(ay.y) * h.y + Mathf.Abs(az.y) * h.z,
				Mathf.Abs(ax.z) * h.x + Mathf.Abs(ay.z) * h.y + Mathf.Abs(az.z) * h.z);
			min = c - e;
			max = c + e;
		}

		internal Vector3 Centre(Vector3 center, Vector3 s) =>
			transform.position + ax * (center.x * s.x) + ay * (center.y * s.y) + az * (center.z * s.z);

		internal abstract void Shape(Vector3 scale);
		internal abstract float Enter(Vector3 o, Vector3 d);
		internal abstract Vector3 Closest(Vector3 p);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal override void Shape(Vector3 s)
		{
			c = Centre(center, s);
			r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
			h = new Vector3(r, r, r);
			ax = Vector3.right; ay = Vector3.up; az = Vector3.forward;
		}

		internal override float Enter(Vector3 o, Vector3 d)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r;
			if (q <= 0f) return -1f;
			float disc = b * b - q;
			return disc < 0f || b > 0f ? -1f : -b - Mathf.Sqrt(disc);
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 m = p - c;
			return m.sqrMagnitude <= r * r ? p : c + m.normalized * r;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override void Shape(Vector3 s)
		{
			c = Centre(center, s);
			h = Vector3.Scale(size, s) * 0.5f;
		}

		// Slab test in the box's own axes.
		internal override float Enter(Vector3 o, Vector3 d)
		{
			Vector3 m = o - c;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3[] axes = { ax, ay, az };
			float[] half = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				float p = Vector3.Dot(m, axes[i]), v = Vector3.Dot(d, axes[i]);
				if (Mathf.Abs(v) < 1e-8f) { if (Mathf.Abs(p) > half[i]) return -1f; continue; }
				float t1 = (-half[i] - p) / v, t2 = (half[i] - p) / v;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near > far || near < 0f ? -1f : near;
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 m = p - c;
			return c + ax * Mathf.Clamp(Vector3.Dot(m, ax), -h.x, h.x) + ay * Mathf.Clamp(Vector3.Dot(m, ay), -h.y, h.y)
				+ az * Mathf.Clamp(Vector3.Dot(m, az), -h.z, h.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		Vector3 force, torque;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 f) => force += f;
		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
		public void AddRelativeForce(Vector3 f) => force += transform.TransformDirection(f.x, f.y, f.z);
		public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		// Forces become velocity as over one fixed step; then gravity, and the transform moves and turns.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += force * (Physics.FixedStep / mass) + Physics.gravity * dt;
				angularVelocity += torque * (Physics.FixedStep / mass);
				transform.position += velocity * dt;
				if (angularVelocity != Vector3.zero) transform.Rotate(angularVelocity * (Mathf.Rad2Deg * dt), Space.World);
			}
			force = torque = Vector3.zero;
		}
	}
}

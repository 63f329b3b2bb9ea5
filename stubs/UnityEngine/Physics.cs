// Stand-in for the Unity engine's physics, plain: one step a frame moves each Rigidbody under gravity,
// forces and drag; WheelColliders cast a ray down, hold the body up and drive it; BoxColliders are
// axis-aligned boxes that push bodies out and raise triggers. Not Unity's solver, only enough to drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only two modes exist here; Unity also has Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public struct LayerMask { public int value; }
	public struct JointSpring { public float spring, damper; }
	public struct WheelFrictionCurve { public float extremumSlip; }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		internal bool wasGrounded = true, airborne;

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			float scale = mode == ForceMode.Impulse ? 1 : Time.deltaTime;
			velocity += force * (scale / mass);
			Vector3 arm = position - (transform.position + transform.rotation * centerOfMass);
			// Turning divides by twice the mass where Unity uses the body's inertia tensor, so the
			// spin from an off-centre force differs from the engine's.
			angularVelocity += Vector3.Cross(arm, force) * (scale / (2 * mass));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// The box takes position and scale but ignores rotation, so it stays axis-aligned, unlike
		/// Unity's box collider, which turns with its transform.
		/// </summary>
		internal Vector3 Min { get { return transform.position + Vector3.Scale(transform.lossyScale, center - size / 2); } }
		internal Vector3 Max { get { return transform.position + Vector3.Scale(transform.lossyScale, center + size / 2); } }

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, rpm;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		bool grounded, cast;

		// Before its first step a wheel looks at the ground, so a car placed on it starts grounded.
		public bool isGrounded
		{
			get
			{
				RaycastHit hit;
				return cast ? grounded : Physics.Cast(transform.position, -Vector3.up, radius + suspensionDistance, attachedRigidbody, out hit);
			}
			internal set { grounded = value; cast = true; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static IEnumerable<BoxCollider> Boxes()
		{
			return Host.objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<BoxCollider>());
		}

		/// <summary>
		/// Only non-trigger BoxColliders are hit here, and an origin inside a box hits it at
		/// distance 0. Unity also hits triggers by default and hits every collider shape. It skips
		/// colliders that contain the origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Cast(origin, direction, float.MaxValue, null, out hit);
		}

		internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, Rigidbody ignore, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (BoxCollider box in Boxes())
			{
				if (box.isTrigger || (ignore != null && box.attachedRigidbody == ignore)) continue;
				float near = 0, far = maxDistance;
				Vector3 min = box.Min, max = box.Max;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float dv = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(dv) < 1e-9f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / dv, t2 = (hi - o) / dv;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				if (!missed && near < hit.distance)
					hit = new RaycastHit { point = origin + dir * near, distance = near, collider = box };
			}
			return hit.collider != null;
		}

		// One step of dt seconds for every body, then the trigger pairs.
		internal static void Step(float dt)
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody rb in Host.objects.Where(g => !g.destroyed).Select(g => g.rigidbody).Where(r => r != null).ToList())
				StepBody(rb, dt, now);
			List<BoxCollider> boxes = Boxes().ToList();
			foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger))
				foreach (BoxCollider solid in boxes.Where(b => !b.isTrigger))
				{
					Rigidbody r1 = trigger.attachedRigidbody, r2 = solid.attachedRigidbody;
					if ((r1 == null && r2 == null) || r1 == r2 || !trigger.Overlaps(solid)) continue;
					now.Add((trigger, solid));
					if (contacts.Contains((trigger, solid))) continue;
					// Only OnTriggerEnter is raised; Unity also sends OnTriggerStay and
					// OnTriggerExit.
					Send(trigger, "OnTriggerEnter", solid);
					Send(solid, "OnTriggerEnter", trigger);
				}
			contacts = now;
		}

		static void Send(Collider to, string message, object arg)
		{
			to.SendMessage(message, arg);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject)
				rb.SendMessage(message, arg);
		}

		static void StepBody(Rigidbody rb, float dt, HashSet<(Collider, Collider)> now)
		{
			Transform t = rb.transform;
			List<WheelCollider> wheels = rb.gameObject.Hierarchy().SelectMany(g => g.components.OfType<WheelCollider>()).ToList();
			Vector3 forward = t.forward;
			float speed = Vector3.Dot(rb.velocity, forward), push = 0, brake = 0;
			foreach (WheelCollider w in wheels)
			{
				w.rpm = speed / (2 * (float)Math.PI * w.radius) * 60;
				if (!w.isGrounded) continue;
				push += w.motorTorque / w.radius;
				brake += w.brakeTorque / w.radius;
			}
			float slow = Math.Min(Math.Abs(speed), brake / rb.mass * dt) * Math.Sign(speed);
			rb.velocity += forward * (push / rb.mass * dt - slow);
			rb.velocity += gravity * dt;
			rb.velocity *= Math.Max(0, 1 - dt * rb.drag);
			rb.angularVelocity *= Math.Max(0, 1 - dt * rb.angularDrag);

			t.position += rb.velocity * dt;
			float turn = rb.angularVelocity.magnitude;
			if (turn > 1e-6f)
				t.rotation = Quaternion.AngleAxis(turn * dt * Mathf.Rad2Deg, rb.angularVelocity) * t.rotation;

			Collider ground = Wheels(rb, wheels, 0);
			if (ground != null)
			{
				// upright again, the body rests on its lowest wheel
				HoldUp(rb, 0);
				Wheels(rb, wheels, 1);
				Wheels(rb, wheels, 0);
			}
			// Leaving the ground is the body's OnCollisionExit; the body meets the ground on the step
			// after its wheels touch down, and that is its OnCollisionEnter.
			if (ground == null && wheels.Count > 0 && !rb.airborne)
			{
				rb.airborne = true;
				// The message carries null here, where Unity passes a Collision.
				rb.SendMessage("OnCollisionExit", null);
			}
			if (ground != null && rb.airborne && rb.wasGrounded)
			{
				rb.airborne = false;
				rb.SendMessage("OnCollisionEnter", new Collision { collider = ground });
			}
			rb.wasGrounded = ground != null;

			List<BoxCollider> own = rb.gameObject.Hierarchy().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => !b.isTrigger).ToList();
			foreach (BoxCollider box in own)
				foreach (BoxCollider other in Boxes().Where(b => !b.isTrigger && b.attachedRigidbody != rb).ToList())
				{
					if (!box.Overlaps(other)) continue;
					PushOut(rb, box, other);
					now.Add((box, other));
					if (!contacts.Contains((box, other)))
						rb.SendMessage("OnCollisionEnter", new Collision { collider = other });
				}
		}

		// Casts each wheel's ray: without slack to find which wheels are grounded; with slack, reaching
		// further, to rest the body on its lowest wheel. Returns the ground if any.
		static Collider Wheels(Rigidbody rb, List<WheelCollider> wheels, float slack)
		{
			float move = float.MinValue;
			Collider ground = null;
			foreach (WheelCollider w in wheels)
			{
				RaycastHit hit;
				bool touches = Cast(w.transform.position, -Vector3.up, w.radius + w.suspensionDistance + slack, rb, out hit);
				if (slack == 0) w.isGrounded = touches;
				if (!touches) continue;
				ground = hit.collider;
				move = Math.Max(move, w.radius - hit.distance);
			}
			if (ground != null && slack > 0)
				rb.transform.position += new Vector3(0, move, 0);
			return ground;
		}

		// A grounded body does not sink or fall, and turns the shortest way back upright.
		static void HoldUp(Rigidbody rb, float lift)
		{
			rb.transform.position += new Vector3(0, Math.Max(0, lift), 0);
			if (rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
			Transform t = rb.transform;
			Vector3 up = t.up, axis = Vector3.Cross(up, Vector3.up);
			if (axis.magnitude < 1e-4f) axis = t.rotation * Vector3.right;
			float angle = (float)Math.Acos(Mathf.Clamp(up.y, -1, 1)) * Mathf.Rad2Deg;
			t.rotation = Quaternion.AngleAxis(angle, axis) * t.rotation;
			rb.angularVelocity = Vector3.zero;
		}

		static void PushOut(Rigidbody rb, BoxCollider box, BoxCollider other)
		{
			Vector3 a = box.Min, b = box.Max, c = other.Min, d = other.Max;
			float up = d.y - a.y, down = b.y - c.y, left = b.x - c.x, right = d.x - a.x;
			float least = Math.Min(Math.Min(up, down), Math.Min(left, right));
			Vector3 v = rb.velocity;
			if (least == up) HoldUp(rb, up);
			else if (least == down) { rb.transform.position -= new Vector3(0, down, 0); rb.velocity = new Vector3(v.x, Math.Min(v.y, 0), v.z); }
			else if (least == left) { rb.transform.position -= new Vector3(left, 0, 0); rb.velocity = new Vector3(Math.Min(v.x, 0), v.y, v.z); }
			else { rb.transform.position += new Vector3(right, 0, 0); rb.velocity = new Vector3(Math.Max(v.x, 0), v.y, v.z); }
		}
	}
}

// Stand-in for the engine's physics, which can't be had here: it keeps what the scripts set and
// give, for the host to read, and does no simulation.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		/// <summary>The torque given this frame, in world axes.</summary>
		public Vector3 torque;

		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) =>
			torque = new Vector3(torque.x + x, torque.y + y, torque.z + z);

		/// <summary>A torque about the body's own axes.</summary>
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			Vector3 world = transform.TransformDirection(new Vector3(x, y, z));
			AddTorque(world.x, world.y, world.z, mode);
		}
	}

	public struct JointMotor
	{
		public float force;
		public float targetVelocity;
		public bool freeSpin;
	}

	public class HingeJoint : Component
	{
		public JointMotor motor;
		public bool useMotor;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public static class Physics
	{
		/// <summary>Whether the ray reaches the ground, a flat plane at y = 0, within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			double length = Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			return direction.y < 0 && origin.y >= 0 && origin.y * length / -direction.y <= distance;
		}
	}
}

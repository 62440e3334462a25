// Stand-in for the Unity engine's built-in components (not the real engine). There is no physics,
// rendering or sound: colliders, wheels and bodies hold the values that the host gives them,
// Physics.Raycast tests rays against the boxes of the BoxColliders, and an AudioSource keeps the
// clip that PlayOneShot was last given.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// These are fixed 1280 by 720 constants for every camera, unlike Unity, where pixelWidth
		/// and pixelHeight are instance properties giving that camera's own size.
		/// </summary>
		public const int pixelWidth = 1280, pixelHeight = 720;

		float fixedAspect;

		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		public float aspect
		{
			get { return fixedAspect > 0 ? fixedAspect : (float)pixelWidth / pixelHeight; }
			set { fixedAspect = value; }
		}

		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * distance;
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float h = HalfHeight(screen.z);
			Vector3 local = new Vector3((screen.x / pixelWidth * 2 - 1) * h * aspect, (screen.y / pixelHeight * 2 - 1) * h, screen.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * aspect) + 1) / 2 * pixelWidth, (local.y / h + 1) / 2 * pixelHeight, local.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), transform.rotation * Vector3.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(screen.x, screen.y, 1)) - transform.position);
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		/// <summary>Where the ray enters this box (an axis-aligned box around the object), or -1.</summary>
		internal float Enter(Ray ray)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 half = Vector3.Scale(size, scale) / 2;
			if (half.x == 0 || half.y == 0 || half.z == 0) return -1;
			Vector3 mid = transform.position + Vector3.Scale(center, scale);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { mid.x - Math.Abs(half.x), mid.y - Math.Abs(half.y), mid.z - Math.Abs(half.z) };
			float[] hi = { mid.x + Math.Abs(half.x), mid.y + Math.Abs(half.y), mid.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// A ray that starts inside the box does not hit it, as in Unity.
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public struct JointSpring
	{
		public float spring, damper, targetPosition;
	}

	public struct WheelHit
	{
	}

	public class WheelCollider : Collider
	{
		public float rpm, radius = 0.5f, suspensionDistance = 0.3f;
		/// <summary>
		/// This is a plain settable field here, unlike Unity, where isGrounded is read-only and set
		/// by the physics contact.
		/// </summary>
		public bool isGrounded;
		public float motorTorque, brakeTorque, steerAngle;
		public JointSpring suspensionSpring;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public struct ContactPoint
	{
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject g in Host.objects) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !g.activeInHierarchy) continue;
				float t = box.Enter(ray);
				if (t < 0 || t > best) continue;
				best = t;
				hitInfo.collider = box;
				hitInfo.point = ray.origin + ray.direction * t;
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}

		/// <summary>
		/// This does nothing here, unlike Unity, which stops the physics engine from colliding the
		/// two colliders.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>The clip that PlayOneShot was last given; nothing is played.</summary>
		public AudioClip lastOneShot;

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		/// <summary>
		/// volumeScale is ignored here, while Unity scales the clip's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class Texture : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }

		public void SetTrigger(string name) { lastTrigger = name; }
	}
}

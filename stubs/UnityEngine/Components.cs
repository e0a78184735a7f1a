// Stand-in for Unity's built-in components: camera, renderers, audio, colliders and plain 2D bodies.
// Nothing is drawn or heard: the audio source's speaker is one printed line.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// A plain orthographic view centred on the camera's x and y, orthographicSize world units
		// from the middle to the top of the screen.
		public float orthographicSize = 5;
		float pixelsPerUnit => Screen.height / (2 * orthographicSize);

		public static Camera main =>
			Host.objects.Where(o => o.tag == "MainCamera" && !o.destroyed && o.activeInHierarchy)
				.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / pixelsPerUnit, c.y + (p.y - Screen.height / 2f) / pixelsPerUnit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// The camera's rotation is ignored here, while Unity's conversion uses the camera's
			// whole transform.
			return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, assignable fields here, unlike Unity, where they are read-only
		/// properties giving the real display size.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		// Every clip here lasts one second unless it loops.
		const float clipLength = 1;
		public float volume = 1, pitch = 1;
		public bool loop;
		float playingUntil = -1;

		public bool isPlaying => playingUntil >= 0 && (loop || Time.unscaledTime < playingUntil);

		public void Play()
		{
			playingUntil = Time.unscaledTime + clipLength;
			Host.Out.WriteLine("sound: " + name);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public static class Physics
	{
		// The rays here run along z from the camera: the nearest active box that holds the ray's x,y.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float nearest = float.PositiveInfinity;
			foreach (GameObject o in Host.Live())
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null) continue;
				Vector3 p = o.transform.position, s = Vector3.Scale(o.transform.lossyScale, box.size);
				float distance = p.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - p.x) < Mathf.Abs(s.x) / 2 && Mathf.Abs(ray.origin.y - p.y) < Mathf.Abs(s.y) / 2
					&& distance >= 0 && distance <= maxDistance && distance < nearest)
				{
					nearest = distance;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1, mass = 1;
		internal Vector2 force;
		internal float torque;

		/// <summary>
		/// The force only adds to a stored sum here, while Unity applies it to the body in the
		/// physics step.
		/// </summary>
		public void AddForce(Vector2 f) => force += f;
		public void AddTorque(float t) => torque += t;
	}

	public abstract class Collider2D : Component
	{
		public bool isTrigger;

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position, sa = Extent(), sb = other.Extent();
			return Mathf.Abs(a.x - b.x) < sa.x + sb.x && Mathf.Abs(a.y - b.y) < sa.y + sb.y;
		}

		internal abstract Vector2 Size { get; }

		Vector3 Extent()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, Size);
			return new Vector3(Mathf.Abs(s.x) / 2, Mathf.Abs(s.y) / 2, 0);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size => size;
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	/// <summary>
	/// This joint pulls nothing in this stub, while Unity's joint draws the bodies together like a
	/// spring.
	/// </summary>
	public class SpringJoint2D : Behaviour { }

	public class AreaEffector2D : Behaviour
	{
		public float forceMagnitude;
	}
}

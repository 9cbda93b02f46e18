// Stand-in for Unity's Camera, Screen, Collider, BoxCollider and Input: not Unity's code. An
// orthographic camera maps the screen linearly onto a view 2 x orthographicSize high around its
// position; the mouse is set by the host each frame.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject gameObject = GameObject.FindGameObjectWithTag("MainCamera");
				return gameObject == null ? null : gameObject.GetComponent<Camera>();
			}
		}

		float ViewHeight
		{
			get { return 2 * orthographicSize; }
		}

		float ViewWidth
		{
			get { return ViewHeight * (Screen.width * rect.width) / (Screen.height * rect.height); }
		}

		/// <summary>
		/// z is the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / Screen.width - rect.x) / rect.width - 0.5f;
			float y = (position.y / Screen.height - rect.y) / rect.height - 0.5f;
			Vector3 center = transform.position;
			return new Vector3(center.x + x * ViewWidth, center.y + y * ViewHeight, center.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 center = transform.position;
			float x = ((position.x - center.x) / ViewWidth + 0.5f) * rect.width + rect.x;
			float y = ((position.y - center.y) / ViewHeight + 0.5f) * rect.height + rect.y;
			return new Vector3(x * Screen.width, y * Screen.height, position.z - center.z);
		}

		/// <summary>
		/// A ray from the screen point along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1024; }
		}

		public static int height
		{
			get { return 768; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(-1, -1, -1)); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		/// <summary>
		/// The box around the transform's position; empty while the collider is disabled or its
		/// object inactive.
		/// </summary>
		public override Bounds bounds
		{
			get { return enabled && gameObject.activeInHierarchy ? new Bounds(transform.position + center, size) : base.bounds; }
		}
	}

	public static class Input
	{
		internal static bool held;
		internal static bool wasHeld;
		internal static Vector3 position;

		public static Vector3 mousePosition
		{
			get { return position; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !held && wasHeld;
		}
	}
}

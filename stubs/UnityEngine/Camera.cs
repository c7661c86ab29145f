// Stand-in for UnityEngine.Camera and Screen (the Unity engine, which no registry serves): a
// perspective camera looking along +z, with the conversions between screen, viewport and world.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera of an active object.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Host.objects)
					if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float HalfHeight(float depth) { return depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			float h = HalfHeight(viewport.z), w = h * Aspect;
			return transform.position + new Vector3((viewport.x * 2 - 1) * w, (viewport.y * 2 - 1) * h, viewport.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			return ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(point.x, point.y, 1)) - transform.position);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = world - transform.position;
			float h = HalfHeight(local.z), w = h * Aspect;
			return new Vector3((local.x / w + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}
	}
}

// Stand-in for Unity's Camera: a plain orthographic mapping between screen, viewport and world through the camera's position and orthographicSize; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float orthographic_size = 5f;
		[SerializeField] float near_clip_plane = 0.3f;

		public float orthographicSize
		{
			get { return orthographic_size; }
			set { orthographic_size = value; }
		}

		public float nearClipPlane
		{
			get { return near_clip_plane; }
			set { near_clip_plane = value; }
		}

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled)
						continue;
					if (c.CompareTag("MainCamera"))
						return c;
					if (first == null)
						first = c;
				}
				return first;
			}
		}

		float UnitsPerPixel
		{
			get { return orthographicSize * 2f / System.Math.Max(Screen.height, 1); }
		}

		// x and y are pixels from the bottom left, z the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(at.x + (position.x - Screen.width * 0.5f) * k, at.y + (position.y - Screen.height * 0.5f) * k, at.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((position.x - at.x) / k + Screen.width * 0.5f, (position.y - at.y) / k + Screen.height * 0.5f, position.z - at.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		// A ray from the near plane straight ahead along the world's z axis.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), new Vector3(0f, 0f, 1f));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, 0f));
		}
	}
}

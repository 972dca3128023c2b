// Stand-in for the engine's Camera (UnityEngine): nothing is drawn, but the projections between world,
// viewport and screen (1280x720, cut to the camera's rect) follow its position, rotation and
// fieldOfView, or orthographicSize when orthographic.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at the engine's default near clip distance; unlike the engine's Camera, whose
		/// nearClipPlane can be changed, this stub has no settable near plane, so ScreenPointToRay
		/// always starts its rays at view depth 0.3.
		/// </summary>
		const float NearClipPlane = 0.3f;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
		}

		// 視点座標で、奥行き 1 あたりの画面の半分の高さ (平行投影なら奥行きによらない)。
		float HalfHeight(float depth)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(v.z);
			if (Mathf.Abs(h) < 1e-9f) h = 1e-9f;
			return new Vector3(0.5f + v.x / (h * aspect) * 0.5f, 0.5f + v.y / h * 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 v = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * v;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewport(position));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			v.z = NearClipPlane;
			Vector3 origin = ViewportToWorldPoint(v);
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}

		Vector3 ScreenToViewport(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width > 0f ? (position.x - p.x) / p.width : 0f, p.height > 0f ? (position.y - p.y) / p.height : 0f, position.z);
		}
	}
}

// Stand-in for UnityEngine (Unity's core module), written from this game's calls:
// Camera (perspective and orthographic projection from its transform, screen/viewport/world conversions,
// Camera.main), CameraClearFlags, DepthTextureMode. Nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Camera: view and projection matrices come from the transform and the stored
	/// fields, and each screen, viewport and world conversion passes through the viewport, sized to
	/// the whole screen, while the clear, depth and culling settings are only kept.
	/// </summary>
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public class Camera : Behaviour
	{
		private float m_FieldOfView = 60f;
		private float m_NearClipPlane = 0.3f;
		private float m_FarClipPlane = 1000f;
		private bool m_Orthographic;
		private float m_OrthographicSize = 5f;
		private float m_Aspect = -1f; // below 0: follows the screen
		private float m_Depth;
		private int m_CullingMask = -1;
		private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		private DepthTextureMode m_DepthTextureMode;
		private bool m_CustomView;
		private Matrix4x4 m_View;
		private bool m_CustomProjection;
		private Matrix4x4 m_Projection;

		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); }
		public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
		public float farClipPlane { get => m_FarClipPlane; set => m_FarClipPlane = value; }
		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		public float aspect { get => m_Aspect >= 0f ? m_Aspect : pixelWidth / (float)Math.Max(pixelHeight, 1); set => m_Aspect = value; }
		public float depth { get => m_Depth; set => m_Depth = value; }
		public int cullingMask { get => m_CullingMask; set => m_CullingMask = value; }
		public CameraClearFlags clearFlags { get => m_ClearFlags; set => m_ClearFlags = value; }
		public Color backgroundColor { get => m_BackgroundColor; set => m_BackgroundColor = value; }
		public DepthTextureMode depthTextureMode { get => m_DepthTextureMode; set => m_DepthTextureMode = value; }

		// The camera covers the whole screen.
		public int pixelWidth => Screen.width;
		/// <summary>
		/// There is no viewport rect in this stub: pixel size and every screen conversion always
		/// use the full screen. In Unity, pixelWidth and pixelHeight follow the camera's rect.
		/// </summary>
		public int pixelHeight => Screen.height;

		// The first enabled camera on an active object tagged "MainCamera" (kept while it stays so).
		private static Camera s_Main;

		static Camera() { StandIn.Engine.Resetting += () => s_Main = null; }

		public static Camera main
		{
			get
			{
				if (IsMain(s_Main)) return s_Main;
				s_Main = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (IsMain(c)) { s_Main = c; break; }
				}
				return s_Main;
			}
		}

		private static bool IsMain(Camera c) => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera");

		// Camera space looks down -z (OpenGL convention), the transform's +z is the view direction.
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				if (m_CustomView) return m_View;
				Transform t = transform;
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(t.position, t.rotation, Vector3.one).inverse;
			}
			set { m_View = value; m_CustomView = true; }
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_CustomProjection) return m_Projection;
				if (m_Orthographic)
				{
					float h = m_OrthographicSize, w = h * aspect;
					return Matrix4x4.Ortho(-w, w, -h, h, m_NearClipPlane, m_FarClipPlane);
				}
				return Matrix4x4.Perspective(m_FieldOfView, aspect, m_NearClipPlane, m_FarClipPlane);
			}
			set { m_Projection = value; m_CustomProjection = true; }
		}

		public void ResetWorldToCameraMatrix() => m_CustomView = false;
		public void ResetProjectionMatrix() => m_CustomProjection = false;

		// --- conversions: viewport (0,0) bottom-left to (1,1) top-right; screen in pixels; z is the distance
		// along the view direction ---

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector4 clip = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
			return new Vector3((clip.x / clip.w + 1f) * 0.5f, (clip.y / clip.w + 1f) * 0.5f, -v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Matrix4x4 inv = projectionMatrix.inverse;
			float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
			Vector3 near = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
			Vector3 far = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
			// The point on the line near-far whose distance along the view direction (-z) is position.z.
			float dz = far.z - near.z;
			float k = Math.Abs(dz) > 1e-12f ? (-position.z - near.z) / dz : 0f;
			Vector3 cam = near + (far - near) * k;
			return worldToCameraMatrix.inverse.MultiplyPoint3x4(cam);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

		public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

		public Vector3 ScreenToViewportPoint(Vector3 position)
			=> new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);

		public Vector3 ViewportToScreenPoint(Vector3 position)
			=> new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

		// From the near plane through the point.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 a = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
			Vector3 b = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane + 1f));
			return new Ray(a, b - a);
		}

		public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
	}
}

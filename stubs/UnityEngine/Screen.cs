// Stand-in for UnityEngine.Screen, SleepTimeout and Camera: a 720x1280 portrait screen that
// nothing is drawn on. A camera maps world units to pixels with the origin at the screen centre.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get { foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c; return null; }
		}
		public static Camera[] allCameras
		{
			get
			{
				var l = new List<Camera>();
				foreach (GameObject go in Engine.Hierarchy())
					foreach (Component c in go.m_components) if (c is Camera cam && cam.isActiveAndEnabled) l.Add(cam);
				return l.ToArray();
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
	}
}

// Stand-in for UnityEngine (Unity's core module), written from this game's calls:
// Screen (a portrait phone screen by default; the host sets the size with SetResolution), ScreenOrientation.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	// Kept across Engine.Reset: it is the device, not the scene.
	public static class Screen
	{
		private static int s_Width = 1080;
		private static int s_Height = 1920;

		public static int width => s_Width;
		public static int height => s_Height;
		public static float dpi { get; set; } = 420f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width > 0 ? width : 1;
			s_Height = height > 0 ? height : 1;
		}
	}
}

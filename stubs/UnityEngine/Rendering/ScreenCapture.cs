// Stand-in for the Unity engine: ScreenCapture, screenshots of the game's window. Nothing is drawn,
// so a capture is a texture of the screen's size (times the supersize) with every pixel clear.
namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture(int superSize)
        {
            int scale = superSize < 1 ? 1 : superSize;
            return new Texture2D(Screen.width * scale, Screen.height * scale, TextureFormat.RGBA32, false);
        }
    }
}

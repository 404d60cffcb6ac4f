// Stand-in for TouchScript: the transform gesture in screen space (pan in pixels, pinch ratio).
namespace TouchScript.Gestures
{
    public class ScreenTransformGesture : TransformGesture
    {
    }
}

// Stand-in for the Unity engine: lights and lighting settings, kept and not drawn.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    /// <summary>The camera's sky box material; kept, not drawn.</summary>
    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    /// <summary>Realtime global illumination; there is no lighting to update.</summary>
    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4
    }

    public struct ReflectionProbeBlendInfo
    {
        public float weight;
    }

}

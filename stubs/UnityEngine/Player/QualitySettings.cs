// Stand-in for the Unity engine: QualitySettings, the quality level (0..5, the engine's default
// list) and the shadow distance, kept.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static readonly string[] s_names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int s_level = 3;

        public static string[] names { get { return (string[])s_names.Clone(); } }
        public static float shadowDistance { get; set; } = 150f;

        public static int GetQualityLevel() { return s_level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        /// <summary>
        /// applyExpensiveChanges is ignored and, unlike Unity, the level changes no other setting
        /// such as shadowDistance.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = Mathf.Clamp(index, 0, s_names.Length - 1); }

        public static void IncreaseLevel() { IncreaseLevel(false); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(s_level + 1); }
        public static void DecreaseLevel() { DecreaseLevel(false); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(s_level - 1); }
    }
}

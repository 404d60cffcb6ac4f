namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The beginner hints the solar system screen can point at: pick a noticed target in the
        /// list, fire the high-slot weapons at a locked target, use the default booster while
        /// closing in or moving away. Max means no hint runs.
        /// </summary>
        public enum SolarSystemUIManipulationType
        {
            TargetList,
            HighSlotWeapon,
            Booster,
            Max,
        }
    }
}

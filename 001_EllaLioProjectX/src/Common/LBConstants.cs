namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Fixed values of the logic blocks.
    /// </summary>
    public static class LBConstants
    {
        /// <summary>
        /// Cooldown, in milliseconds of space time, shared by the common active skills (calling
        /// and dismissing the wing ships). No config gives it: one second is chosen.
        /// </summary>
        public const uint CommonActiveSkillCDTime = 1000;
    }
}

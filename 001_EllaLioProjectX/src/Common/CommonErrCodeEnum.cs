namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Result codes of the driving licence assessment checks. They are numbered from 10001 so
    /// they do not meet ErrorCodes' numbers.
    /// </summary>
    public enum CommonErrCodeEnum
    {
        /// <summary>
        /// The skill is not a driving licence skill.
        /// </summary>
        DrivingLicenseSkillTypeIsIncorect = 10001,
        /// <summary>
        /// The level is below 1 or above the number of assessment quests of the skill.
        /// </summary>
        DrivingLicenseLevelMaxErr = 10002,
        /// <summary>
        /// The level is above the licence's MaxLevel.
        /// </summary>
        DrivingLicenseLevelOutofRange = 10003,
    }
}

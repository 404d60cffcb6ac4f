using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Bits of a passive skill config's Flag.
    /// </summary>
    [Flags]
    public enum SkillFlag
    {
        OnlyInStation = 1,
        OnlyInSpace = 2,
        IsDrivingLicense = 4,
    }
}

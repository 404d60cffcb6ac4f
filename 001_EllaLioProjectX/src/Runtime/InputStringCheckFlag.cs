using System;
namespace EllaLio.ProjectX.Runtime
{
    [Flags]
    public enum InputStringCheckFlag
    {
        OnlyCheck               = 0x0,
        CheckLength             = 0x1,
        CheckSensitiveWord      = 0x2,
        CheckIllegal            = 0x8,
        CheckRange              = 0x4,
        /// <summary>
        /// CheckAll sets bits 0x1, 0x2, 0x4 and 0x8, and CheckAllAndGetValidStr has the same value.
        /// </summary>
        CheckAll                = 0xF,
        CheckAllAndGetValidStr  = CheckAll,
    }
}

/*
 * Owner contract for in/out range trigger equipment, adding a uint duration.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IEquipFunctionCompInOutRangeTriggerOwnerBase : IEquipFunctionCompOwner
    {
        uint GetDuration();
    }
}

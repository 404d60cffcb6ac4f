/*
 * Invisibility equipment owner contract adding charge and loop buf ids.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IEquipFunctionCompInvisibleOwnerBase : IEquipFunctionCompOwner
    {
        int GetChargeBufId();
        int GetLoopBufId();
    }
}

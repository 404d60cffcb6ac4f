/*
 * Channeled equipment owner: adds to the base owner buf ids for charge, self and per-sequence
 * target, loop energy, count and cooldown, breakability, and loop damage split into heat and
 * kinetic.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IEquipFunctionCompChannelOwnerBase : IEquipFunctionCompOwner
    {
        int GetChargeBufId();
        int GetChannelingSelfBufId();
        int GetChannelingTargetBufId(int bufSeq);
        ushort CalcLoopEnergyCost();
        ushort CalcLoopCount();
        ushort CalcLoopCD();
        bool IsChannelBreakable();
        float GetBreakResistFactor();
        float CalcLoopDamageTotal();
        float CalcLoopDamageComposeHeat();
        float CalcLoopDamageComposeKinetic();
        float CalcLoopFireCtrlAccuracy();
        float CalcFireRange();
        float GetEquipTransverseVelocity();
    }
}

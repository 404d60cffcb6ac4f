/*
 * Numbers the fight operations from None at 0 to FireCtrlDelegateToAI at 6. A message that lacks
 * the field decodes to ProFightOperationType_None.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// The operations FightOperationCmdReq carries.
    /// </summary>
    [ProtoContract]
    public enum ProFightOperationType
    {
        ProFightOperationType_None = 0,
        ProFightOperationType_LockTarget = 1,
        ProFightOperationType_WeaponUse = 2,
        ProFightOperationType_EquipUse = 3,
        ProFightOperationType_SuperWeaponUse = 4,
        ProFightOperationType_WeaponOffline = 5,
        ProFightOperationType_FireCtrlDelegateToAI = 6,
    }
}

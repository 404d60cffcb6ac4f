/*
 * Common abstract base for the buff-attaching equipment groups; it adds nothing and passes its
 * constructor arguments unchanged to the equipment group base.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LBEquipGroupAttachBufBase : LBEquipGroupBase
    {
        public LBEquipGroupAttachBufBase(
                        ILBInSpaceShip ownerShip, 
                        LBStaticWeaponEquipSlotGroup staticSlotGroup)
                : base(ownerShip, staticSlotGroup)
        {
        }
    }
}

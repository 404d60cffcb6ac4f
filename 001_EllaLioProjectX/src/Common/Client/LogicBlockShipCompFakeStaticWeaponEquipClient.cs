/*
 * Sets up the weapon-equipment component of a fake static ship. It clears the ship data container
 * and store and binds the fake owner, then builds the slot groups, their in-space groups and the
 * combined slot-group cache in that order.
 */
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 伪静态舰船武备模块（Client）
    public class LogicBlockShipCompFakeStaticWeaponEquipClient : LogicBlockShipCompStaticWeaponEquipBase
    {
        public LogicBlockShipCompFakeStaticWeaponEquipClient()
        {
        }

        public bool Initialize(ILBFakeStaticShipClient fakeShip)
        {
            m_shipDC = null;
            m_lbShipStore = null;

            m_ownerShip = fakeShip;
            InitStaticWeaponEquipSlotGroups();
            InitFakeInSpaceWeaponEquipGroups();
            InitAllSlotGroupCache();

            return true;
        }
    }
}

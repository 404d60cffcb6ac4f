/*
 * Carries per-update state for the ship hangar pipeline: the selected hangar index and the ammo
 * reload counts. OnShipSalvageSucceed writes m_selectHangarShipIndex before it starts a refresh.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipHangarUITaskPipeLineCtx : UITaskPipeLineCtx
    {
        public int m_selectHangarShipIndex;
        public List<int> m_autoReloadAmmoAddCountList;
        public List<int> m_ammoReloadTotalCountList;
        public int m_ammoReloadSlotIndex;

        public int m_ammoReloadAddCount;
        public int m_ammoReloadTotalCount;

        public bool m_returnFromTrading;

        public ShipHangarUITaskPipeLineCtx()
        {
            // -1 marks no selected hangar. The other fields keep their defaults, so
            // m_ammoReloadSlotIndex starts at 0 here, while Clear sets it to -1.
            m_selectHangarShipIndex = -1;
        }

        public override void Clear()
        {
            base.Clear();
            m_autoReloadAmmoAddCountList = null;
            m_ammoReloadTotalCountList = null;
            m_ammoReloadSlotIndex = -1;
            m_selectHangarShipIndex = -1;
            m_ammoReloadAddCount = 0;
            m_ammoReloadTotalCount = 0;
            m_returnFromTrading = false;
        }
    }
}

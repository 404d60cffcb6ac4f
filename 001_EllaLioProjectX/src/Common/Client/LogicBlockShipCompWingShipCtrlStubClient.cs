/*
 * Lets an NPC wing ship find its master player ship by object id. The id comes from NPC ship data
 * in PostInitialize, or from the player's wing ship controller through InitWithMaster.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompWingShipCtrlStubClient :LogicBlockShipCompWingShipCtrlStubBase
    {
        public LogicBlockShipCompWingShipCtrlStubClient()
        {
        }

        public override bool PostInitialize()
        {
            if (!base.PostInitialize())
                return false;

            var npcShipData = m_ownerShip.GetShipDataContainer() as IInSpaceNpcShipDataContainer;

            if (npcShipData != null)
            {
                InitWithMaster(npcShipData.GetMasterShipObjId());
            }

            return true;
        }

        /// <summary>
        /// 设置主控方信息
        /// </summary>
        /// <param name="objId"></param>
        public void InitWithMaster(UInt32 objId)
        {
            // Zero is ignored, so it never clears an existing master. The id stays unset until a
            // nonzero value arrives.
            if (objId != 0)
            {
                m_masterObjId = objId;
            }
        }

        /// <summary>
        /// The master is looked up again from the space context on each call. The result is null
        /// when no id is set, when no target has that id, or when the target is not a player ship.
        /// </summary>
        public override ILBInSpacePlayerShip GetMasterShip()
        {
            if (m_masterObjId.HasValue)
            {
                var playerShip = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(m_masterObjId.Value) as ILBInSpacePlayerShip;
                return playerShip;
            }

            return null;
        }

        private UInt32? m_masterObjId;
    }
}

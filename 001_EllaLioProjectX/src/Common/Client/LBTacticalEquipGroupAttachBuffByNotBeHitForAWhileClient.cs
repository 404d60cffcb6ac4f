using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches a buf once the ship has not been hit for a while: the server sends when the current wait or effect ends, and listeners get its remaining and end time.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient : LBTacticalEquipGroupBase
    {
        /// <summary>
        /// Time left, end time (space time, milliseconds).
        /// </summary>
        public event Action<float, float> EventOnResetEquipState;

        public LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public void OnSyncEventTimeInfo(uint effectEndTime)
        {
            uint currTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            float timeLeft = effectEndTime > currTime ? effectEndTime - currTime : 0f;
            if (EventOnResetEquipState != null)
            {
                EventOnResetEquipState(timeLeft, effectEndTime);
            }
        }
    }
}

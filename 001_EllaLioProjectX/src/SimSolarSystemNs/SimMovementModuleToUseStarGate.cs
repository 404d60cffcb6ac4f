using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Flies toward a star gate (the command's target is the gate's config id) and completes once
    /// the gate is close enough to be used.
    /// </summary>
    [Serializable]
    public class SimMovementModuleToUseStarGate : SimMovementModuleCruiseBase
    {
        private int m_starGateGDBId;

        public SimMovementModuleToUseStarGate(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ToUseStarGate;
        }

        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && shipObj.IsJumping())
            {
                // 跳跃过程中移动指令失败
                return false;
            }

            // A gate the helper does not know cannot be flown to.
            return m_owner.SpaceHelper.GetObjectByGDBId<SimStarGate>((int)cmd.m_targetObjId) != null;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_starGateGDBId = (int)targetObjId;
        }

        public override void Tick(uint deltaMillisecond)
        {
            var starGate = m_owner.SpaceHelper.GetObjectByGDBId<SimStarGate>(m_starGateGDBId);
            if (starGate == null)
            {
                return;
            }

            UpdateShipKinematicState(starGate.Location - m_owner.Location, deltaMillisecond);
            // A ship jumping in arrives ArroundDistance from the gate; inside that range the gate
            // can be used.
            if (starGate.TemplateInfo != null && m_owner.DistanceTo(starGate) <= starGate.TemplateInfo.ArroundDistance)
            {
                FireMovementCompleteEvent();
            }
        }
    }
}

/*
 * Runs the client side of an interaction that the owning ship performs on another ship.
 * InteractionStart stores the target, records the start time and loads the target ship's
 * interaction template. While a target is set, Tick advances the interaction by the elapsed time.
 * InteractionEnd writes the given shield, armor and energy back to the ship for the stats the
 * interaction affects, clears the template and resets the target to zero. A target id of zero
 * means no interaction is active, so Tick does nothing before start or after end.
 */
using System;

namespace EllaLio.ProjectX.Common.Client;

public class LogicBlockShipCompInteractionMakerClient : LogicBlockShipCompInteractionMakerBase
{
    /// <summary>
    /// Time of InteractionStart or of the last Tick, used as the base for the next elapsed step;
    /// for example, 1500 followed by a tick at 1700 gives a step of 200.
    /// </summary>
    protected uint m_lastTickTime;

    public void InteractionStart(uint targetObjId, uint endSolarSystemTime)
    {
        CommonLogHelper.LogImp.DebugLog(false, "LogicBlockShipCompInteractionMakerClient::InteractionStart", new object[0]);
        SetInteractionTargetId(targetObjId);
        m_lastTickTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
        // Precondition: the id must resolve to an in-space ship, because the cast result is used
        // without a null check.
        ILBSpaceTarget target = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetObjId);
        ILBInSpaceShip targetShip = target as ILBInSpaceShip;
        InitInteractionWithTemplate(targetShip.GetLBInteraction().GetInteractionTemplate());
        if (this.EventOnStartInteraction != null)
        {
            this.EventOnStartInteraction(targetObjId, endSolarSystemTime);
        }
        else
        {
            CommonLogHelper.LogImp.DebugLog(false, "LogicBlockShipCompInteractionMakerClient::EventOnStartInteraction == null", new object[0]);
        }
    }

    public void InteractionEnd(int stopReason, float shipShield, float shipArmor, float shipEnergy)
    {
        CommonLogHelper.LogImp.DebugLog(false, "LogicBlockShipCompInteractionMakerClient::InteractionEnd", new object[0]);
        // Only the flagged stats are overwritten with the passed values; the others keep their
        // current values.
        GetInteractionInfluenceInfo(out bool influenceShield, out bool influenceArmor, out bool influenceEnergy);
        if (influenceShield)
        {
            m_ownerShip.GetLBBasicCtx().SetCurrShield(shipShield);
        }
        if (influenceArmor)
        {
            m_ownerShip.GetLBBasicCtx().SetCurrArmor(shipArmor);
        }
        if (influenceEnergy)
        {
            m_ownerShip.GetLBBasicCtx().SetCurrEnergy(shipEnergy);
        }
        ClearInteractionTemplate();
        if (this.EventOnInteractionEnd != null)
        {
            // The target id is read before it is reset to zero below, so listeners receive the id
            // of the interaction that has just ended.
            this.EventOnInteractionEnd(GetInteractionTargetId(), stopReason);
        }
        else
        {
            CommonLogHelper.LogImp.DebugLog(false, "LogicBlockShipCompInteractionMakerClient::EventOnInteractionEnd == null", new object[0]);
        }
        SetInteractionTargetId(0u);
    }

    public override void Tick(uint currTime)
    {
        if (m_interactionTargetId == 0u)
        {
            return;
        }
        // The tick result is not used here; the last tick time moves forward after every processed
        // tick.
        TickInteractionProcess(currTime - m_lastTickTime, out int tickResult);
        m_lastTickTime = currTime;
    }

    public event Action<uint, uint> EventOnStartInteraction;

    public event Action<uint, int> EventOnInteractionEnd;
}

using ProtoBuf;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Errors the common logic gives on both sides of the wire; the logic hands them out
    /// negated (-code), so they never meet a server result, which is 0 or positive.
    /// </summary>
    [ProtoContract]
    public enum ProErrorCodeCommon
    {
        TargetObjNotExistInCurrSpace = 1001,
        TargetNotCanInteract = 1002,
        InteractionFailBecauseOfInvalidTargetObjId = 1003,
        InteractionFailBecauseOfDistance = 1004,
        InteractionFailBecauseOfAlreadyInInteraction = 1005,
        InteractionLostBecauseOfInFight = 1006,
        InteractionLostBecauseOfArmorNotEnough = 1007,
        InteractionLostBecauseOfShieldNotEnough = 1008,
        InteractionLostBecauseOfEnergyNotEnough = 1009,
    }
}

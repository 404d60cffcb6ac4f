/*
 * Groups a ship's movement snapshot: basic move state, the around-target and jump contexts, and
 * the current move command, each a nested message that is null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipMoveStateSnapshot
    {
        [ProtoMember(1)]
        public ProBaseMoveStateSnapshot Basic { get; set; }

        [ProtoMember(2)]
        public ProArroundTargetCtxSnapshot ArroundSnapshot { get; set; }

        [ProtoMember(3)]
        public ProJumpCtxSnapshot JumpSnapshot { get; set; }

        [ProtoMember(4)]
        public ProShipMoveCmdInfo MoveCmd { get; set; }
    }
}

/*
 * Carries a single IsPackage flag.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassRmbUpgradeReq
    {
        [ProtoMember(1)]
        public bool IsPackage { get; set; }
    }
}

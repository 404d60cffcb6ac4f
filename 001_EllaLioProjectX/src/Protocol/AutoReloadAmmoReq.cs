/*
 * Holds an ammo-change flag and a hangar ship index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AutoReloadAmmoReq
    {
        [ProtoMember(1)]
        public bool ChangeAmmoAllowable { get; set; }

        [ProtoMember(2)]
        public int HangarShipIndex { get; set; }
    }
}

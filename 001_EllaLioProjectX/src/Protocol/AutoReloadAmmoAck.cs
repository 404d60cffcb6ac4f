/*
 * Repeats AutoReloadAmmoReq's two fields under the same tags, then adds a Result code and an ammo
 * count list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AutoReloadAmmoAck
    {
        [ProtoMember(1)]
        public bool ChangeAmmoAllowable { get; set; }

        [ProtoMember(2)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public List<int> AmmoCountList { get; set; } = new List<int>();
    }
}

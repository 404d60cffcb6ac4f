/*
 * Wraps one ProDSItemStoreInfo, which stays null when tag 1 is absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSItemStoreNtf
    {
        [ProtoMember(1)]
        public ProDSItemStoreInfo DSItemStoreInfo { get; set; }
    }
}

/*
 * Holds a list of per-file MD5 info entries that starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ConfigDataMD5Ntf
    {
        [ProtoMember(1)]
        public List<ProConfigFileMD5Info> ConfigFileMD5InfoList { get; set; } = new List<ProConfigFileMD5Info>();
    }
}

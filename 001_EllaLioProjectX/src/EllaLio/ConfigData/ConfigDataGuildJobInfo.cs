/*
 * Holds one configuration row that links an integer ID and a name string key to a list of
 * GuildPermission values, read and written by protobuf-net as fields 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildJobInfo")]
    [Serializable]
    public class ConfigDataGuildJobInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so a row whose data has no field 3 still
        /// yields an empty list; the setter accepts any list, null included.
        /// </summary>
        private List<GuildPermission> _PermissionList = new List<GuildPermission>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"PermissionList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildPermission> PermissionList
        {
            get { return _PermissionList; }
            set { _PermissionList = value; }
        }
    }
}

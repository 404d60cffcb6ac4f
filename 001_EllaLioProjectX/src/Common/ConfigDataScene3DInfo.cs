/*
 * A record that pairs an integer ID with a list of SceneObject3DInfo entries. It can be serialized
 * by protobuf-net and by the .NET [Serializable] mechanism. Both properties only read or write
 * their backing fields.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataScene3DInfo")]
    [Serializable]
    public class ConfigDataScene3DInfo
    {
        private int _ID;
        /// <summary>
        /// Tags 1 and 2 fix the wire layout, so renumbering them stops stored data from reading
        /// back.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        private List<EllaLio.ProjectX.Common.SceneObject3DInfo> _SceneObjectList = new List<EllaLio.ProjectX.Common.SceneObject3DInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SceneObjectList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.SceneObject3DInfo> SceneObjectList
        {
            get { return _SceneObjectList; }
            set { _SceneObjectList = value; }
        }
    }
}

/*
 * Maps a star gate scene row, keyed by its required ID in field 1, to an EntrySceneID in field 2
 * for protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataWormholeStarGateSceneInfo")]
    [Serializable]
    public class ConfigDataWormholeStarGateSceneInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Not required, so when field 2 is absent from the data it reads back as 0, which a reader
        /// cannot tell apart from an explicit 0.
        /// </summary>
        private int _EntrySceneID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EntrySceneID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EntrySceneID
        {
            get { return _EntrySceneID; }
            set { _EntrySceneID = value; }
        }
    }
}

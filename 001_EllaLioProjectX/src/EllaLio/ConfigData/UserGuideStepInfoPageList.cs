/*
 * A protobuf-net record of two integer ids, DialogID under field 1 and NpcTalkerId under field 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"UserGuideStepInfoPageList")]
    [Serializable]
    public class UserGuideStepInfoPageList
    {
        private int _DialogID;
        /// <summary>
        /// Both ids are plain varints; an id missing from the data stays 0, and a negative one
        /// takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"DialogID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DialogID
        {
            get { return _DialogID; }
            set { _DialogID = value; }
        }

        private int _NpcTalkerId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NpcTalkerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcTalkerId
        {
            get { return _NpcTalkerId; }
            set { _NpcTalkerId = value; }
        }
    }
}

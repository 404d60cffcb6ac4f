using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A custom string of the quest environment under its index (id of its text config).
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoCustomStringList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoCustomStringList
    {
        private int _index;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _id;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}

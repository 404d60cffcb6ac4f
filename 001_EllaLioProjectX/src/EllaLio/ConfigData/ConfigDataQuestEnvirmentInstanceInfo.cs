using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestEnvirmentInstanceInfo")]
    [Serializable]
    public class ConfigDataQuestEnvirmentInstanceInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<int> _CustomStringList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CustomStringList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> CustomStringList
        {
            get { return _CustomStringList; }
            set { _CustomStringList = value; }
        }

        private List<int> _NpcList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NpcList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> NpcList
        {
            get { return _NpcList; }
            set { _NpcList = value; }
        }

        private List<int> _SolarSystemIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"SolarSystemIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> SolarSystemIdList
        {
            get { return _SolarSystemIdList; }
            set { _SolarSystemIdList = value; }
        }
    }
}

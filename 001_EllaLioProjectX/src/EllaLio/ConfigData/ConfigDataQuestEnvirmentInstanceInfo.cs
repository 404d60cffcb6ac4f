/*
 * Holds a record of three lists keyed by the required ID: CustomStringList, NpcList and
 * SolarSystemIdList, each with its own element type. The lists are independent, and nothing here
 * keeps their lengths in step.
 */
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

        /// <summary>
        /// All three lists start empty, so a record missing any of fields 2 to 4 still gives an
        /// empty list rather than null.
        /// </summary>
        private List<QuestEnvirmentInstanceInfoCustomStringList> _CustomStringList = new List<QuestEnvirmentInstanceInfoCustomStringList>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CustomStringList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestEnvirmentInstanceInfoCustomStringList> CustomStringList
        {
            get { return _CustomStringList; }
            set { _CustomStringList = value; }
        }

        private List<QuestEnvirmentInstanceInfoNpcList> _NpcList = new List<QuestEnvirmentInstanceInfoNpcList>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NpcList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestEnvirmentInstanceInfoNpcList> NpcList
        {
            get { return _NpcList; }
            set { _NpcList = value; }
        }

        /// <summary>
        /// protobuf-net adds decoded elements to the list instance the getter returns. Merging into
        /// an existing object therefore extends these lists instead of replacing them.
        /// </summary>
        private List<QuestEnvirmentInstanceInfoSolarSystemIdList> _SolarSystemIdList = new List<QuestEnvirmentInstanceInfoSolarSystemIdList>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"SolarSystemIdList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestEnvirmentInstanceInfoSolarSystemIdList> SolarSystemIdList
        {
            get { return _SolarSystemIdList; }
            set { _SolarSystemIdList = value; }
        }
    }
}

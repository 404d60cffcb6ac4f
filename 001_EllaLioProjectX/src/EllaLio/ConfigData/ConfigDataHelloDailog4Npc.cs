/*
 * Holds one configuration row giving an NPC two lists of integer audio entries, one for greeting
 * and one for leaving a talk, serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataHelloDailog4Npc")]
    [Serializable]
    public class ConfigDataHelloDailog4Npc
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Both lists start empty; with TwosComplement and no packing option, each integer is
        /// written as its own field 2 or field 3 varint entry, so a list of three ids writes three
        /// tagged values.
        /// </summary>
        private List<int> _GreetingAudioNameLIST = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"GreetingAudioNameLIST", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> GreetingAudioNameLIST
        {
            get { return _GreetingAudioNameLIST; }
            set { _GreetingAudioNameLIST = value; }
        }

        private List<int> _LeaveTalkAudioNameLIST = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LeaveTalkAudioNameLIST", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LeaveTalkAudioNameLIST
        {
            get { return _LeaveTalkAudioNameLIST; }
            set { _LeaveTalkAudioNameLIST = value; }
        }
    }
}

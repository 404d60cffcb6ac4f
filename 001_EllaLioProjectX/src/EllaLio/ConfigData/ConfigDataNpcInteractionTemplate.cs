/*
 * Holds one NPC interaction template row for protobuf-net: an ID, a list of continuous-effect
 * entries, a single string, and a list of once-effect entries.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcInteractionTemplate")]
    [Serializable]
    public class ConfigDataNpcInteractionTemplate
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each list starts empty, so a template with no effects of one kind reads back with an
        /// empty list rather than null; entries keep their stored order.
        /// </summary>
        private List<NpcInteractionTemplateContinuousEffectInfo> _ContinuousEffectInfo = new List<NpcInteractionTemplateContinuousEffectInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ContinuousEffectInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<NpcInteractionTemplateContinuousEffectInfo> ContinuousEffectInfo
        {
            get { return _ContinuousEffectInfo; }
            set { _ContinuousEffectInfo = value; }
        }

        /// <summary>
        /// A single string that sits between the two lists only because tags follow alphabetical
        /// order; it is null when not set.
        /// </summary>
        private string _LoopChannelEffect;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LoopChannelEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LoopChannelEffect
        {
            get { return _LoopChannelEffect; }
            set { _LoopChannelEffect = value; }
        }

        private List<NpcInteractionTemplateOnceEffectInfo> _OnceEffectInfo = new List<NpcInteractionTemplateOnceEffectInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"OnceEffectInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<NpcInteractionTemplateOnceEffectInfo> OnceEffectInfo
        {
            get { return _OnceEffectInfo; }
            set { _OnceEffectInfo = value; }
        }
    }
}

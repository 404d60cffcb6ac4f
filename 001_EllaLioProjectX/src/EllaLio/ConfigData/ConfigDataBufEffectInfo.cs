/*
 * Defines a protobuf-net record with a required int ID, four strings named AttachEffect,
 * ChannelEffect, ContinueEffect and DettachEffect, and an int GroupId. Every property just reads
 * or writes its field. The strings are stored as given, and nothing here resolves them.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBufEffectInfo")]
    [Serializable]
    public class ConfigDataBufEffectInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each of the four effect strings is independent and may be null. A null is not written
        /// and reads back as null.
        /// </summary>
        private string _AttachEffect;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AttachEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AttachEffect
        {
            get { return _AttachEffect; }
            set { _AttachEffect = value; }
        }

        private string _ChannelEffect;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ChannelEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ChannelEffect
        {
            get { return _ChannelEffect; }
            set { _ChannelEffect = value; }
        }

        private string _ContinueEffect;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ContinueEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ContinueEffect
        {
            get { return _ContinueEffect; }
            set { _ContinueEffect = value; }
        }

        private string _DettachEffect;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DettachEffect", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DettachEffect
        {
            get { return _DettachEffect; }
            set { _DettachEffect = value; }
        }

        /// <summary>
        /// GroupId is a plain int under tag 6. At 0 it is omitted from the output and reads back as
        /// 0.
        /// </summary>
        private int _GroupId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"GroupId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }
    }
}

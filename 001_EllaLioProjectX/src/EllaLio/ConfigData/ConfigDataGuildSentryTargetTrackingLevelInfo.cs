/*
 * Holds one configuration row for a tracking level with Start and End values, an icon path and a
 * name key, serialized by protobuf-net as fields 1 to 5.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildSentryTargetTrackingLevelInfo")]
    [Serializable]
    public class ConfigDataGuildSentryTargetTrackingLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// End is an int written as a varint, whereas Start below is a float; comparing the two in
        /// C# promotes End to float.
        /// </summary>
        private int _End;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"End", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int End
        {
            get { return _End; }
            set { _End = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// FixedSize stores the float as its raw four bytes, so a value such as 0.5 keeps its exact
        /// binary form; it is the only non-integer number in this row.
        /// </summary>
        private float _Start;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Start", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Start
        {
            get { return _Start; }
            set { _Start = value; }
        }
    }
}

/*
 * Holds one configuration row for an item obtain source: an ItemObtainSourceType value with
 * description and title string keys and an icon path. protobuf-net maps them to fields 1 to 5 and
 * only the ID is marked required, so strings missing from the data stay null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataItemObtainSourceTypeInfo")]
    [Serializable]
    public class ConfigDataItemObtainSourceTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// Although named as an id, this member is typed as the ItemObtainSourceType enum and is
        /// separate from the row's ID, so a row with ID 5 can carry any enum value.
        /// </summary>
        private ItemObtainSourceType _ItemObtainSourceTypeId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemObtainSourceTypeId", DataFormat = ProtoBuf.DataFormat.Default)]
        public ItemObtainSourceType ItemObtainSourceTypeId
        {
            get { return _ItemObtainSourceTypeId; }
            set { _ItemObtainSourceTypeId = value; }
        }

        private string _TitleStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"TitleStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string TitleStrKey
        {
            get { return _TitleStrKey; }
            set { _TitleStrKey = value; }
        }
    }
}

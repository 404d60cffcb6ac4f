/*
 * Maps a sheet name to a path name under a required integer ID, as a protobuf-net row with two
 * string fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSheetToFilePathMapTable")]
    [Serializable]
    public class ConfigDataSheetToFilePathMapTable
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// PathName is stored under tag 2 and SheetName under tag 3, each as length-prefixed text.
        /// Neither is validated here, so a null or duplicate name passes through as it is.
        /// </summary>
        private string _PathName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"PathName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PathName
        {
            get { return _PathName; }
            set { _PathName = value; }
        }

        private string _SheetName;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SheetName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }
    }
}

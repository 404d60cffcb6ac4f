/*
 * A protobuf-net row for a cut: a required ID, an art path string, an int chapter value, a bool
 * flag and a list of ints. Absent fields read as null, 0, false or an empty list.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCutInfo")]
    [Serializable]
    public class ConfigDataCutInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ArtSourcePath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArtSourcePath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtSourcePath
        {
            get { return _ArtSourcePath; }
            set { _ArtSourcePath = value; }
        }

        private int _CGChapterID;
        /// <summary>
        /// A plain int, not an enum; a row without tag 3 reads it as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CGChapterID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CGChapterID
        {
            get { return _CGChapterID; }
            set { _CGChapterID = value; }
        }

        private bool _IsPlayCGFrist;
        /// <summary>
        /// A bool absent from the data reads back as false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsPlayCGFrist", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsPlayCGFrist
        {
            get { return _IsPlayCGFrist; }
            set { _IsPlayCGFrist = value; }
        }

        private List<int> _TextList = new List<int>();
        /// <summary>
        /// Ints under TwosComplement, each written as its own varint because no packing is asked
        /// for. The list starts empty and keeps stored order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"TextList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> TextList
        {
            get { return _TextList; }
            set { _TextList = value; }
        }
    }
}

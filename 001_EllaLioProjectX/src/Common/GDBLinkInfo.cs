/*
 * One link of the galaxy map, running from a source to a destination; each end is given by solar
 * system, starfield and stargroup id, and GDBGalaxyInfo.LinkList holds the links. Nothing here
 * checks that the two ends differ or that the ids exist, so a link is only as good as the data
 * written to it.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBLinkInfo")]
    [Serializable]
    public class GDBLinkInfo
    {
        /// <summary>
        /// The source end takes tags 1 to 3 and the destination tags 4 to 6. As TwosComplement
        /// varints, an id of 5 costs one byte, 300 costs two, and any negative id costs ten.
        /// </summary>
        private int _FromSolarSystemID;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"FromSolarSystemID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FromSolarSystemID
        {
            get { return _FromSolarSystemID; }
            set { _FromSolarSystemID = value; }
        }

        private int _FromStarfieldID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FromStarfieldID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FromStarfieldID
        {
            get { return _FromStarfieldID; }
            set { _FromStarfieldID = value; }
        }

        private int _FromStargroupID;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FromStargroupID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FromStargroupID
        {
            get { return _FromStargroupID; }
            set { _FromStargroupID = value; }
        }

        /// <summary>
        /// The destination ids repeat the source's order: solar system, starfield, stargroup.
        /// </summary>
        private int _ToSolarSystemID;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ToSolarSystemID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ToSolarSystemID
        {
            get { return _ToSolarSystemID; }
            set { _ToSolarSystemID = value; }
        }

        private int _ToStarfieldID;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ToStarfieldID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ToStarfieldID
        {
            get { return _ToStarfieldID; }
            set { _ToStarfieldID = value; }
        }

        private int _ToStargroupID;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ToStargroupID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ToStargroupID
        {
            get { return _ToStargroupID; }
            set { _ToStargroupID = value; }
        }
    }
}

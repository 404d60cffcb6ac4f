/*
 * Protobuf message holding an id and an integer weight under tags 1 and 2, both encoded as
 * twos-complement varints.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"IdWeightInfo")]
    [Serializable]
    public class IdWeightInfo
    {
        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Weight;
        /// <summary>
        /// Renumbering tag 2 would make previously encoded messages decode with Weight left at 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Weight", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
    }
}

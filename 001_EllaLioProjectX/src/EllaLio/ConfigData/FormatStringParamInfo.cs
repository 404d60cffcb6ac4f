using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"FormatStringParamInfo")]
    [Serializable]
    public class FormatStringParamInfo
    {
        private int _Index;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private string _P1;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"P1", DataFormat = ProtoBuf.DataFormat.Default)]
        public string P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        private string _P2;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"P2", DataFormat = ProtoBuf.DataFormat.Default)]
        public string P2
        {
            get { return _P2; }
            set { _P2 = value; }
        }

        private int _P3;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"P3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P3
        {
            get { return _P3; }
            set { _P3 = value; }
        }
    }
}

using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataUserGuideGroupInfo")]
    [Serializable]
    public class ConfigDataUserGuideGroupInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private bool _SkipWhenStepQuit;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SkipWhenStepQuit", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool SkipWhenStepQuit
        {
            get { return _SkipWhenStepQuit; }
            set { _SkipWhenStepQuit = value; }
        }
    }
}

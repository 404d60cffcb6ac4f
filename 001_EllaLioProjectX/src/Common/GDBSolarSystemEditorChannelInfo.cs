/*
 * Per-system settings nested in GDBSolarSystemInfo.EditorChannelInfo: a culture value, whether
 * player sovereignty is enabled, a list of mineral ids with a signal weight, a security level and
 * a signal difficulty. Tags 1 to 6 run in the ordinal order of the property names.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBSolarSystemEditorChannelInfo")]
    [Serializable]
    public class GDBSolarSystemEditorChannelInfo
    {
        /// <summary>
        /// Culture is a plain int; this class attaches no enum or range to it.
        /// </summary>
        private int _Culture;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Culture", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Culture
        {
            get { return _Culture; }
            set { _Culture = value; }
        }

        /// <summary>
        /// A bool in default form; data that has no tag 2 reads back as false.
        /// </summary>
        private bool _EnablePlayerSovereignty;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EnablePlayerSovereignty", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool EnablePlayerSovereignty
        {
            get { return _EnablePlayerSovereignty; }
            set { _EnablePlayerSovereignty = value; }
        }

        /// <summary>
        /// The list starts empty; each mineral id is a varint entry, and duplicates and order are
        /// kept as given.
        /// </summary>
        private List<int> _MineralIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"MineralIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MineralIdList
        {
            get { return _MineralIdList; }
            set { _MineralIdList = value; }
        }

        /// <summary>
        /// The weight, the security level and the difficulty are floats, four fixed bytes each, and
        /// this class enforces no range on them.
        /// </summary>
        private float _MineralSignalWeight;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"MineralSignalWeight", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MineralSignalWeight
        {
            get { return _MineralSignalWeight; }
            set { _MineralSignalWeight = value; }
        }

        private float _SecurityLevel;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"SecurityLevel", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float SecurityLevel
        {
            get { return _SecurityLevel; }
            set { _SecurityLevel = value; }
        }

        private float _SignalDifficult;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SignalDifficult", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float SignalDifficult
        {
            get { return _SignalDifficult; }
            set { _SignalDifficult = value; }
        }
    }
}

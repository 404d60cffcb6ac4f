/*
 * Defines one protobuf-net record for a period entry: an ID, three template ID ints, a start date
 * split into StartYear, StartMonth and StartDay, and a list of int values in UpgradeRewardList.
 * Every property is a plain pass-through to its field. Nothing here validates the date or checks
 * that any template ID matches another record.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBattlePassPeriodInfo")]
    [Serializable]
    public class ConfigDataBattlePassPeriodInfo
    {
        private int _ID;
        /// <summary>
        /// Tag 1 is marked IsRequired and is always written, even when ID is 0. Tags 2 to 8 are
        /// omitted when they hold their default.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ChallangeAccRewardTemplateId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ChallangeAccRewardTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ChallangeAccRewardTemplateId
        {
            get { return _ChallangeAccRewardTemplateId; }
            set { _ChallangeAccRewardTemplateId = value; }
        }

        private int _ChallangeGroupTemplateId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ChallangeGroupTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ChallangeGroupTemplateId
        {
            get { return _ChallangeGroupTemplateId; }
            set { _ChallangeGroupTemplateId = value; }
        }

        private int _LevelTemplateId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LevelTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LevelTemplateId
        {
            get { return _LevelTemplateId; }
            set { _LevelTemplateId = value; }
        }

        /// <summary>
        /// The date parts are three separate ints with no range checks, and no DateTime is built
        /// here. A value such as StartMonth 13 or StartDay 0 is stored exactly as given.
        /// </summary>
        private int _StartDay;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"StartDay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StartDay
        {
            get { return _StartDay; }
            set { _StartDay = value; }
        }

        private int _StartMonth;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"StartMonth", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StartMonth
        {
            get { return _StartMonth; }
            set { _StartMonth = value; }
        }

        private int _StartYear;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"StartYear", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StartYear
        {
            get { return _StartYear; }
            set { _StartYear = value; }
        }

        /// <summary>
        /// Empty by default, so a period with no entries yields an empty list. The ints are
        /// varint-encoded, one per tag 8 entry.
        /// </summary>
        private List<int> _UpgradeRewardList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"UpgradeRewardList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> UpgradeRewardList
        {
            get { return _UpgradeRewardList; }
            set { _UpgradeRewardList = value; }
        }
    }
}

/*
 * Pairs a UserGuideConditionType with one string parameter for protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ExtraUserGuideConditionInfo")]
    [Serializable]
    public class ExtraUserGuideConditionInfo
    {
        /// <summary>
        /// Stored as the enum's numeric value in field 1.
        /// </summary>
        private UserGuideConditionType _ConditionType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ConditionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public UserGuideConditionType ConditionType
        {
            get { return _ConditionType; }
            set { _ConditionType = value; }
        }

        /// <summary>
        /// Length-delimited string in field 2; if the data lacks it, Param1 stays null rather than
        /// empty.
        /// </summary>
        private string _Param1;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Param1", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Param1
        {
            get { return _Param1; }
            set { _Param1 = value; }
        }
    }
}

/*
 * Numbers signal kinds from 0 to 12 with the same value in C# and on the wire. The values fall
 * into blocks: delegate kinds, manual quest, PVP2 kinds, space signal kinds, and two trailing
 * markers, INVALID and None. An unset SignalType holds 0, which is SignalType_DelegateFight, not
 * one of the markers.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SignalType")]
    public enum SignalType
    {
        /// <summary>
        /// The three delegate kinds take 0 to 2, in the order fight, mineral and transport.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_DelegateFight", Value = 0)]
        SignalType_DelegateFight = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_DelegateMineral", Value = 1)]
        SignalType_DelegateMineral = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_DelegateTransport", Value = 2)]
        SignalType_DelegateTransport = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_ManualQuest", Value = 3)]
        SignalType_ManualQuest = 3,
        /// <summary>
        /// The PVP2 kinds at 4 to 7 mirror the delegate kinds in the same order, each four higher,
        /// with ManualScene in place of ManualQuest. For example, DelegateMineral is 1 and
        /// PVP2DelegateMineral is 5.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_PVP2DelegateFight", Value = 4)]
        SignalType_PVP2DelegateFight = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_PVP2DelegateMineral", Value = 5)]
        SignalType_PVP2DelegateMineral = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_PVP2DelegateTransport", Value = 6)]
        SignalType_PVP2DelegateTransport = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_PVP2ManualScene", Value = 7)]
        SignalType_PVP2ManualScene = 7,
        /// <summary>
        /// The three space signal kinds take 8 to 10.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_SpaceSignalGravity", Value = 8)]
        SignalType_SpaceSignalGravity = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_SpaceSignalMicroWave", Value = 9)]
        SignalType_SpaceSignalMicroWave = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SignalType_SpaceSignalRadiation", Value = 10)]
        SignalType_SpaceSignalRadiation = 10,
        /// <summary>
        /// INVALID (11) and None (12) come after every real kind and are two distinct values.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"INVALID", Value = 11)]
        INVALID = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = @"None", Value = 12)]
        None = 12,
    }
}

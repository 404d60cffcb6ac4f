/*
 * Picks one of three wing ship settings for a scene, serialized as protobuf enum values 0 to 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SceneWingShipSetting")]
    public enum SceneWingShipSetting
    {
        /// <summary>
        /// AlwaysDisable is 0, so a setting never assigned reads as always disabled.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneWingShipSetting_AlwaysDisable", Value = 0)]
        SceneWingShipSetting_AlwaysDisable = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneWingShipSetting_DefaultDisable", Value = 1)]
        SceneWingShipSetting_DefaultDisable = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"SceneWingShipSetting_DefaultEnable", Value = 2)]
        SceneWingShipSetting_DefaultEnable = 2,
    }
}

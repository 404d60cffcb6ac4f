/*
 * Names the guild property identifiers as a protobuf-net enum, from None at 0 to Max at 0x12 (18),
 * with each attribute's Value equal to the member's position in the list. Every real member
 * carries the SolarSystem prefix. Most end in Multi or Add, while EffectRange, EffectTimeLength,
 * EffectCDTime and TradeTransportShipLevel end in neither.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;

    [ProtoContract(Name="GuildPropertiesId")]
    public enum GuildPropertiesId
    {
        /// <summary>
        /// None at 0 is also default(GuildPropertiesId), so an identifier that was never set
        /// compares equal to None.
        /// </summary>
        [ProtoEnum(Name="GuildPropertiesId_None", Value=0)]
        GuildPropertiesId_None,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemPlayerQuestRewordMulti", Value=1)]
        GuildPropertiesId_SolarSystemPlayerQuestRewordMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemPlanetMinedMulti", Value=2)]
        GuildPropertiesId_SolarSystemPlanetMinedMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemProductionSpeedMulti", Value=3)]
        GuildPropertiesId_SolarSystemProductionSpeedMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemProductionCostMulti", Value=4)]
        GuildPropertiesId_SolarSystemProductionCostMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemFacilityProductionSpeedMulti", Value=5)]
        GuildPropertiesId_SolarSystemFacilityProductionSpeedMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemFacilityProductionCostMulti", Value=6)]
        GuildPropertiesId_SolarSystemFacilityProductionCostMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemFlagShipProductionSpeedMulti", Value=7)]
        GuildPropertiesId_SolarSystemFlagShipProductionSpeedMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemFlagShipProductionCostMulti", Value=8)]
        GuildPropertiesId_SolarSystemFlagShipProductionCostMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemFlagShipDockingAdd", Value=9)]
        GuildPropertiesId_SolarSystemFlagShipDockingAdd,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemProductionLineAdd", Value=10)]
        GuildPropertiesId_SolarSystemProductionLineAdd,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemPlayerDelegateMissionRewordMulti", Value=11)]
        GuildPropertiesId_SolarSystemPlayerDelegateMissionRewordMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemSentryTargetTrackingDistanceMulti", Value=12)]
        GuildPropertiesId_SolarSystemSentryTargetTrackingDistanceMulti,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemSentryTrackingSceneQuantityAdd", Value=13)]
        GuildPropertiesId_SolarSystemSentryTrackingSceneQuantityAdd,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemTeleportTunnelEffectRange", Value=14)]
        GuildPropertiesId_SolarSystemTeleportTunnelEffectRange,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemAntiTeleportEffectTimeLength", Value=15)]
        GuildPropertiesId_SolarSystemAntiTeleportEffectTimeLength,
        /// <summary>
        /// The literals turn to hex from here: 0x10 is 16 and 0x11 is 17, following straight on
        /// from 15, so no code is skipped.
        /// </summary>
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemAntiTeleportEffectCDTime", Value=0x10)]
        GuildPropertiesId_SolarSystemAntiTeleportEffectCDTime,
        [ProtoEnum(Name="GuildPropertiesId_SolarSystemTradeTransportShipLevel", Value=0x11)]
        GuildPropertiesId_SolarSystemTradeTransportShipLevel,
        /// <summary>
        /// Max is 0x12, that is 18, the number of members declared before it; the real identifiers
        /// are therefore 1 to 17.
        /// </summary>
        [ProtoEnum(Name="GuildPropertiesId_Max", Value=0x12)]
        GuildPropertiesId_Max
    }
}

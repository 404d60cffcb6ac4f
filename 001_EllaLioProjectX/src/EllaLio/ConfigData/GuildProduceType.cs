/*
 * Lists the kinds of guild produce as a protobuf-net enum, each member carrying its proto name and
 * its value in its attribute. The values run from 0 to 15 in declaration order, so the implicit C#
 * values and the attribute values agree.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;

    [ProtoContract(Name="GuildProduceType")]
    public enum GuildProduceType
    {
        /// <summary>
        /// Invalid is 0, the default for this enum, so an unset field or variable reads as Invalid
        /// rather than as any real produce type.
        /// </summary>
        [ProtoEnum(Name="GuildProduceType_Invalid", Value=0)]
        GuildProduceType_Invalid,
        [ProtoEnum(Name="GuildProduceType_EnergyCenter", Value=1)]
        GuildProduceType_EnergyCenter,
        [ProtoEnum(Name="GuildProduceType_MiningBuilding", Value=2)]
        GuildProduceType_MiningBuilding,
        [ProtoEnum(Name="GuildProduceType_ProductionFactory", Value=3)]
        GuildProduceType_ProductionFactory,
        [ProtoEnum(Name="GuildProduceType_GalaxyAlertTower", Value=4)]
        GuildProduceType_GalaxyAlertTower,
        [ProtoEnum(Name="GuildProduceType_ShipDock", Value=5)]
        GuildProduceType_ShipDock,
        [ProtoEnum(Name="GuildProduceType_TradePort", Value=6)]
        GuildProduceType_TradePort,
        [ProtoEnum(Name="GuildProduceType_TeleportTunnel", Value=7)]
        GuildProduceType_TeleportTunnel,
        [ProtoEnum(Name="GuildProduceType_AntiTeleport", Value=8)]
        GuildProduceType_AntiTeleport,
        [ProtoEnum(Name="GuildProduceType_FlagShipEquip", Value=9)]
        GuildProduceType_FlagShipEquip,
        [ProtoEnum(Name="GuildProduceType_FlagShipFuel", Value=10)]
        GuildProduceType_FlagShipFuel,
        [ProtoEnum(Name="GuildProduceType_FlagShip_Tao", Value=11)]
        GuildProduceType_FlagShip_Tao,
        [ProtoEnum(Name="GuildProduceType_FlagShip_Aigis", Value=12)]
        GuildProduceType_FlagShip_Aigis,
        [ProtoEnum(Name="GuildProduceType_FlagShip_SolarCorona", Value=13)]
        GuildProduceType_FlagShip_SolarCorona,
        [ProtoEnum(Name="GuildProduceType_FlagShip_Minaret", Value=14)]
        GuildProduceType_FlagShip_Minaret,
        /// <summary>
        /// Max is 15, one more than FlagShip_Minaret at 14, and equal to the number of members
        /// declared before it.
        /// </summary>
        [ProtoEnum(Name="GuildProduceType_Max", Value=15)]
        GuildProduceType_Max
    }
}

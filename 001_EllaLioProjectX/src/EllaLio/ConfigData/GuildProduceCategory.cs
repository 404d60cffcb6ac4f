/*
 * Protobuf-net enum of guild produce categories: Invalid at 0, which is also the default value,
 * then two template kinds, closed by Max at 3, one past the last real value.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;

    [ProtoContract(Name="GuildProduceCategory")]
    public enum GuildProduceCategory
    {
        [ProtoEnum(Name="GuildProduceCategory_Invalid", Value=0)]
        GuildProduceCategory_Invalid,
        [ProtoEnum(Name="GuildProduceCategory_BuildingProduceTemplete", Value=1)]
        GuildProduceCategory_BuildingProduceTemplete,
        [ProtoEnum(Name="GuildProduceCategory_ShipProduceTemplete", Value=2)]
        GuildProduceCategory_ShipProduceTemplete,
        [ProtoEnum(Name="GuildProduceCategory_Max", Value=3)]
        GuildProduceCategory_Max
    }
}

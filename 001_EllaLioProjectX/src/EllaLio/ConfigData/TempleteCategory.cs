namespace EllaLio.ConfigData
{
    using ProtoBuf;

    /// <summary>
    /// The category a guild produce type row files its templetes under; the values are those of
    /// GuildProduceCategory, which the templete rows themselves carry. Invalid (0) marks a type row
    /// that no category lists.
    /// </summary>
    [ProtoContract(Name="TempleteCategory")]
    public enum TempleteCategory
    {
        [ProtoEnum(Name="TempleteCategory_Invalid", Value=0)]
        TempleteCategory_Invalid = GuildProduceCategory.GuildProduceCategory_Invalid,
        [ProtoEnum(Name="TempleteCategory_BuildingProduceTemplete", Value=1)]
        TempleteCategory_BuildingProduceTemplete = GuildProduceCategory.GuildProduceCategory_BuildingProduceTemplete,
        [ProtoEnum(Name="TempleteCategory_ShipProduceTemplete", Value=2)]
        TempleteCategory_ShipProduceTemplete = GuildProduceCategory.GuildProduceCategory_ShipProduceTemplete,
        [ProtoEnum(Name="TempleteCategory_Max", Value=3)]
        TempleteCategory_Max = GuildProduceCategory.GuildProduceCategory_Max
    }
}

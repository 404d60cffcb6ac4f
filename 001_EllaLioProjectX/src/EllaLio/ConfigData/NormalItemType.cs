/*
 * Declares the protobuf-net enum that classifies normal items into kinds such as speed-up items,
 * scan probes, trade goods, experience items and guild resources. Members are numbered 1 to 34
 * with no gaps. Each attribute's Value repeats the C# constant, so the serialized number equals
 * the integer a cast gives, and renumbering would change how stored values decode.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// No member has value 0, so a field of this type left at its default names no item type, and
    /// Enum.IsDefined returns false for it. Normal is 1, not the default.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NormalItemType")]
    public enum NormalItemType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_Normal", Value = 1)]
        NormalItemType_Normal = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_NpcCaptainShipComp", Value = 2)]
        NormalItemType_NpcCaptainShipComp = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TransportSignalGoods", Value = 3)]
        NormalItemType_TransportSignalGoods = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_StarFieldChatItem", Value = 4)]
        NormalItemType_StarFieldChatItem = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_HiredCaptainExpAdd", Value = 5)]
        NormalItemType_HiredCaptainExpAdd = 5,
        /// <summary>
        /// TechSpeedUp, MSRedeploySpeedUp, ProduceSpeedUp and DrivingLicenseSpeedUp take the
        /// consecutive values 6 to 9, so the four speed-up kinds form one unbroken range.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TechSpeedUp", Value = 6)]
        NormalItemType_TechSpeedUp = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_MSRedeploySpeedUp", Value = 7)]
        NormalItemType_MSRedeploySpeedUp = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ProduceSpeedUp", Value = 8)]
        NormalItemType_ProduceSpeedUp = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_DrivingLicenseSpeedUp", Value = 9)]
        NormalItemType_DrivingLicenseSpeedUp = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ZipMineral", Value = 10)]
        NormalItemType_ZipMineral = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_UsableBox", Value = 11)]
        NormalItemType_UsableBox = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ExploreTicket", Value = 12)]
        NormalItemType_ExploreTicket = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_RandomBlueprint", Value = 13)]
        NormalItemType_RandomBlueprint = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ProduceMaterial", Value = 14)]
        NormalItemType_ProduceMaterial = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_GuildBuilding", Value = 15)]
        NormalItemType_GuildBuilding = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_GuildInformationPointItem", Value = 16)]
        NormalItemType_GuildInformationPointItem = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_GuildTacticalPointItem", Value = 17)]
        NormalItemType_GuildTacticalPointItem = 17,
        /// <summary>
        /// The three probe kinds, ManualScanProbe, DelegateScanProbe and PVPScanProbe, sit together
        /// at 18, 19 and 20.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ManualScanProbe", Value = 18)]
        NormalItemType_ManualScanProbe = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_DelegateScanProbe", Value = 19)]
        NormalItemType_DelegateScanProbe = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_PVPScanProbe", Value = 20)]
        NormalItemType_PVPScanProbe = 20,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_HiredCaptainAdd", Value = 21)]
        NormalItemType_HiredCaptainAdd = 21,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_HangarShipSalvage", Value = 22)]
        NormalItemType_HangarShipSalvage = 22,
        /// <summary>
        /// The five TradeLegalGood members, one for each of the suffixes ECD, NEF, RS, OE and USG,
        /// hold 23 to 27 in a row, and TradeIllegalGood follows at 28. A check for any trade good
        /// by number therefore spans 23 to 28, and a new legal good placed elsewhere would fall
        /// outside that span.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeLegalGood_ECD", Value = 23)]
        NormalItemType_TradeLegalGood_ECD = 23,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeLegalGood_NEF", Value = 24)]
        NormalItemType_TradeLegalGood_NEF = 24,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeLegalGood_RS", Value = 25)]
        NormalItemType_TradeLegalGood_RS = 25,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeLegalGood_OE", Value = 26)]
        NormalItemType_TradeLegalGood_OE = 26,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeLegalGood_USG", Value = 27)]
        NormalItemType_TradeLegalGood_USG = 27,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_TradeIllegalGood", Value = 28)]
        NormalItemType_TradeIllegalGood = 28,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_FlagShipComp", Value = 29)]
        NormalItemType_FlagShipComp = 29,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_FlagShipEnergyPack", Value = 30)]
        NormalItemType_FlagShipEnergyPack = 30,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_PlayerExpAdd", Value = 31)]
        NormalItemType_PlayerExpAdd = 31,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_GuildMineral", Value = 32)]
        NormalItemType_GuildMineral = 32,
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_ZipGuildMineral", Value = 33)]
        NormalItemType_ZipGuildMineral = 33,
        /// <summary>
        /// Values run to 34 with no Max member, so no member gives the upper bound. A new type
        /// takes 35 and repeats it in the attribute's Value.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NormalItemType_BindMoneyExchange", Value = 34)]
        NormalItemType_BindMoneyExchange = 34,

    }
}

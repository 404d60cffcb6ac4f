/*
 * Numbers the kinds of guild logic effect, tagged for protobuf-net with the wire value equal to
 * the C# value. After None at 0 come GuildProperties and GuildFlag at 1 and 2, then three
 * SolarSystem ship kinds at 3 to 5.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildLogicEffectType")]
	public enum GuildLogicEffectType
	{
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_None", Value = 0)]
		GuildLogicEffectType_None = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_GuildProperties", Value = 1)]
		GuildLogicEffectType_GuildProperties = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_GuildFlag", Value = 2)]
		GuildLogicEffectType_GuildFlag = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_SolarSystemShipBuf", Value = 3)]
		GuildLogicEffectType_SolarSystemShipBuf = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_SolarSystemMiningShipBuf", Value = 4)]
		GuildLogicEffectType_SolarSystemMiningShipBuf = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_SolarSystemFlagShipBuf", Value = 5)]
		GuildLogicEffectType_SolarSystemFlagShipBuf = 5,

		/// <summary>
		/// Max, 6, is one past SolarSystemFlagShipBuf at 5.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildLogicEffectType_Max", Value = 6)]
		GuildLogicEffectType_Max = 6,
	}
}

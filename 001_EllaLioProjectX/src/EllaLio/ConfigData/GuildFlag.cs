/*
 * Names guild flags, with None at 0 and two solar system flags at 1 and 2, tagged for protobuf-net
 * with the wire value equal to the C# value.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildFlag")]
	public enum GuildFlag
	{
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlag_None", Value = 0)]
		GuildFlag_None = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlag_SolarSystemPlanetMined", Value = 1)]
		GuildFlag_SolarSystemPlanetMined = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlag_SolarSystemFlagShipDocking", Value = 2)]
		GuildFlag_SolarSystemFlagShipDocking = 2,
	}
}

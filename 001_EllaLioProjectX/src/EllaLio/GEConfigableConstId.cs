/*
 * Gives a numeric id, 1 to 53 without gaps, to each configurable constant; the enum holds only the
 * ids, not the constants' values. Many ids come in Min/Max pairs on adjacent numbers, but the
 * pairing rests only on names and numbers, and nothing in the type ties a Min to its Max. Each
 * ProtoEnum attribute repeats its member's number, so stored ids and C# values agree.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		/// <summary>
		/// No member is 0, so default(GEConfigableConstId) and an unset protobuf field both read as
		/// 0, which matches no constant. Enum.IsDefined returns false for 0.
		/// </summary>
		[ProtoBuf.ProtoContract(Name = "GEConfigableConstId")] 
		public enum GEConfigableConstId : int
		{
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_AU", Value = 1)]
			GEConfigableConstId_AU = 1, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_GravitationalConstant", Value = 2)]
			GEConfigableConstId_GravitationalConstant = 2, 
			/// <summary>
			/// MinMoonRadius (3) and MaxMoonRadius (4) sit on adjacent ids with Min first. The same
			/// Min-then-Max order holds for the eccentricity pairs 9/10 and 12/13, the star age
			/// pair 23/24, the asteroid belt orbit radius pair 30/31 and the three RandomDic pairs
			/// 41/42, 43/44 and 45/46.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinMoonRadius", Value = 3)]
			GEConfigableConstId_MinMoonRadius = 3, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxMoonRadius", Value = 4)]
			GEConfigableConstId_MaxMoonRadius = 4, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinDistanceBetweenMoonOrbit", Value = 5)]
			GEConfigableConstId_MinDistanceBetweenMoonOrbit = 5, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_DifferenceTemperatureBetweenPlanetAndMoon", Value = 6)]
			GEConfigableConstId_DifferenceTemperatureBetweenPlanetAndMoon = 6, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StandardMoonOrbitRadius", Value = 7)]
			GEConfigableConstId_StandardMoonOrbitRadius = 7, 
			/// <summary>
			/// The FloatPercent ids are MoonOrbitRadius (8), PlanetRadius (15), PlanetMass (16),
			/// PlanetTemperature (17), RockyPlanetTemperature (19), StarRaidus (20), StarBrightness
			/// (21) and StarTemperature (22). They are spread over the range, so no single numeric
			/// span selects all eight.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MoonOrbitRadiusFloatPercent", Value = 8)]
			GEConfigableConstId_MoonOrbitRadiusFloatPercent = 8, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinEccentricityOfNormalPlanet", Value = 9)]
			GEConfigableConstId_MinEccentricityOfNormalPlanet = 9, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxEccentricityOfNormalPlanet", Value = 10)]
			GEConfigableConstId_MaxEccentricityOfNormalPlanet = 10, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinOrbitDistanceBetweenPlanets", Value = 11)]
			GEConfigableConstId_MinOrbitDistanceBetweenPlanets = 11, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinSpecialEccentricityOfOutboardPlanet", Value = 12)]
			GEConfigableConstId_MinSpecialEccentricityOfOutboardPlanet = 12, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxSpecialEccentricityOfOutboardPlanet", Value = 13)]
			GEConfigableConstId_MaxSpecialEccentricityOfOutboardPlanet = 13, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpecialEccentricityAppearProbability", Value = 14)]
			GEConfigableConstId_SpecialEccentricityAppearProbability = 14, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_PlanetRadiusFloatPercent", Value = 15)]
			GEConfigableConstId_PlanetRadiusFloatPercent = 15, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_PlanetMassFloatPercent", Value = 16)]
			GEConfigableConstId_PlanetMassFloatPercent = 16, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_PlanetTemperatureFloatPercent", Value = 17)]
			GEConfigableConstId_PlanetTemperatureFloatPercent = 17, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_PlanetElevationRangeValue", Value = 18)]
			GEConfigableConstId_PlanetElevationRangeValue = 18, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_RockyPlanetTemperatureFloatPercent", Value = 19)]
			GEConfigableConstId_RockyPlanetTemperatureFloatPercent = 19, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarRaidusFloatPercent", Value = 20)]
			GEConfigableConstId_StarRaidusFloatPercent = 20, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarBrightnessFloatPercent", Value = 21)]
			GEConfigableConstId_StarBrightnessFloatPercent = 21, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarTemperatureFloatPercent", Value = 22)]
			GEConfigableConstId_StarTemperatureFloatPercent = 22, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinStarAge", Value = 23)]
			GEConfigableConstId_MinStarAge = 23, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxStarAge", Value = 24)]
			GEConfigableConstId_MaxStarAge = 24, 
			/// <summary>
			/// AveragePlanetCount (25) and FloatPlanetCount (26) form a pair by name, but they do
			/// not use the Min/Max prefixes that the other pairs use.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SolarSystemAveragePlanetCount", Value = 25)]
			GEConfigableConstId_SolarSystemAveragePlanetCount = 25, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SolarSystemFloatPlanetCount", Value = 26)]
			GEConfigableConstId_SolarSystemFloatPlanetCount = 26, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpaceStationOrbitRadius", Value = 27)]
			GEConfigableConstId_SpaceStationOrbitRadius = 27, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxSpaceStationCountForPlanet", Value = 28)]
			GEConfigableConstId_MaxSpaceStationCountForPlanet = 28, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinDistanceBetweenSpaceStation", Value = 29)]
			GEConfigableConstId_MinDistanceBetweenSpaceStation = 29, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinAsteroidBeltOrbitRadius", Value = 30)]
			GEConfigableConstId_MinAsteroidBeltOrbitRadius = 30, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MaxAsteroidBeltOrbitRadius", Value = 31)]
			GEConfigableConstId_MaxAsteroidBeltOrbitRadius = 31, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_AsteroidBeltCount", Value = 32)]
			GEConfigableConstId_AsteroidBeltCount = 32, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinDistanceBetweenAsteroidBelt", Value = 33)]
			GEConfigableConstId_MinDistanceBetweenAsteroidBelt = 33, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpaceObjectScaleRatio", Value = 34)]
			GEConfigableConstId_SpaceObjectScaleRatio = 34, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpaceObjectDistanceScaleRatio", Value = 35)]
			GEConfigableConstId_SpaceObjectDistanceScaleRatio = 35, 
			/// <summary>
			/// SunRadiusValue, SunBrightnessValue and SunTemperatureValue (36 to 38) follow the
			/// same radius, brightness, temperature order as the Star FloatPercent ids 20 to 22.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SunRadiusValue", Value = 36)]
			GEConfigableConstId_SunRadiusValue = 36, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SunBrightnessValue", Value = 37)]
			GEConfigableConstId_SunBrightnessValue = 37, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SunTemperatureValue", Value = 38)]
			GEConfigableConstId_SunTemperatureValue = 38, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpaceStationFixScaleRatio", Value = 39)]
			GEConfigableConstId_SpaceStationFixScaleRatio = 39, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_OrbUnityObjectFixRadius", Value = 40)]
			GEConfigableConstId_OrbUnityObjectFixRadius = 40, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SolarSystemRandomDicMin", Value = 41)]
			GEConfigableConstId_SolarSystemRandomDicMin = 41, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SolarSystemRandomDicMax", Value = 42)]
			GEConfigableConstId_SolarSystemRandomDicMax = 42, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StargateRandomDicMin", Value = 43)]
			GEConfigableConstId_StargateRandomDicMin = 43, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StargateRandomDicMax", Value = 44)]
			GEConfigableConstId_StargateRandomDicMax = 44, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StargroupRandomDicMin", Value = 45)]
			GEConfigableConstId_StargroupRandomDicMin = 45, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StargroupRandomDicMax", Value = 46)]
			GEConfigableConstId_StargroupRandomDicMax = 46, 
			/// <summary>
			/// Here the order is reversed: StarGroupSolarSystemMaxCount is 47 and MinCount is 48.
			/// Code that assumes a Min id is one below its Max id gets the wrong member for this
			/// pair.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarGroupSolarSystemMaxCount", Value = 47)]
			GEConfigableConstId_StarGroupSolarSystemMaxCount = 47, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarGroupSolarSystemMinCount", Value = 48)]
			GEConfigableConstId_StarGroupSolarSystemMinCount = 48, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SpaceObjectDistanceGeometricScaleRatio", Value = 49)]
			GEConfigableConstId_SpaceObjectDistanceGeometricScaleRatio = 49, 
			/// <summary>
			/// MinOrbitDistanceBetweenPlanetsRatio (50) goes with MinOrbitDistanceBetweenPlanets
			/// (11) by name but lies far from it in number. A new id goes at the end, at 54,
			/// because changing any existing number would change what stored data means.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_MinOrbitDistanceBetweenPlanetsRatio", Value = 50)]
			GEConfigableConstId_MinOrbitDistanceBetweenPlanetsRatio = 50, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_SunOrbitSpaceForDisplayOnStarMap", Value = 51)]
			GEConfigableConstId_SunOrbitSpaceForDisplayOnStarMap = 51, 
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_StarMapDrawingScaleRatio", Value = 52)]
			GEConfigableConstId_StarMapDrawingScaleRatio = 52, 
			/// <summary>
			/// PortalStationOrbitRadius, 53, is the highest id. There is no Max member, so a bound
			/// on the range has to come from this value or from Enum.GetValues.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEConfigableConstId_PortalStationOrbitRadius", Value = 53)]
			GEConfigableConstId_PortalStationOrbitRadius = 53, 
		}
	}
}

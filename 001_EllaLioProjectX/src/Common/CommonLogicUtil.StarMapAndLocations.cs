/*
 * Converts guild moments and star-map occupation data between in-game types and protocol (Pro*)
 * messages, field by field, and hands nested simple-info and logo fields to sibling converters. It
 * also answers small guild questions from config data: the default NPC guild for a culture,
 * whether an id belongs to an NPC guild, and how a diplomacy record classes a player. Fleet
 * formation config is turned into formation creation data, and fleet position bit flags are
 * decoded into a list. The rest places points in space: on a sphere around a centre, near a random
 * planet or moon of a solar system, in a wide standalone box, or at a configured guild building
 * location. The placement methods all draw from a System.Random passed in by the caller, and the
 * number of draws differs by case, so a seeded sequence repeats only if the same calls happen in
 * the same order.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using Dest.Math;
using Quaternion = Dest.Math.Quaternion;
using Vector3D = Dest.Math.Vector3D;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// The type enum is sent as its int value, and create and expire times are sent as their
        /// Ticks counts. Each format-string parameter is converted one at a time by
        /// Convert2ProFormatStringParamInfo, in the same order as the source lists.
        /// </summary>
        public static ProGuildMomentsInfo Convert2ProGuildMomentsInfo(GuildMomentsInfo info)
        {
            var ret = new ProGuildMomentsInfo
            {
                SeqId = info.m_seqId,
                TypeId = (int)info.m_type,
                SubTypeId = info.m_subTypeId,
                CreateTime = info.m_createTime.Ticks,
                ExpireTime = info.m_expireTime.Ticks,
                IsShowInSummary = info.m_isShowInSummary,
            };
            // Brief and content parameters fill separate proto lists; an empty source list gives
            // an empty proto list.
            foreach (var paramInfo in info.m_briefFormatStrParamList)
            {
                ret.BriefFormatStrParamList.Add(Convert2ProFormatStringParamInfo(paramInfo));
            }
            foreach (var paramInfo in info.m_contentFormatStrParamList)
            {
                ret.ContentFormatStrParamList.Add(Convert2ProFormatStringParamInfo(paramInfo));
            }
            return ret;
        }

        /// <summary>
        /// The NPC guild that holds, by default, the solar systems of a culture (a GrandFaction
        /// id); 0 when no NPC guild is configured for it. No table ties cultures to NPC guilds, so
        /// the plainest rule is chosen: the NPC guild whose config id is the culture's id.
        /// </summary>
        public static uint GetDefaultNpcGuildIdByCulture(int culture)
        {
            // The || short-circuits, so a culture of zero or below returns 0 without any config
            // lookup. For example, culture 5 with an NPC guild config entry 5 returns 5u, and
            // culture 5 with no such entry returns 0.
            if (culture <= 0 || ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(culture) == null)
            {
                return 0;
            }
            return (uint)culture;
        }

        /// <summary>
        /// Scans every key of the NPC guild config table in turn and returns true at the first key
        /// equal to guildId. Each call costs time in proportion to the size of the table.
        /// </summary>
        public static bool CheckNpcGuildId(uint guildId)
        {
            foreach (var pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcGuildInfo())
            {
                if (pair.Key == guildId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Classes a player as Enemy, Friend or None according to the lists of one diplomacy
        /// record, matching by user id and, when given, by guild and alliance id. A null record
        /// gives None.
        /// </summary>
        public static DiplomacyType GetDiplomacyType2Player(DiplomacyInfo diplomacyInfo, string gameUserId, uint guildId = 0, uint allienceId = 0)
        {
            if (diplomacyInfo == null)
            {
                return DiplomacyType.None;
            }

            var type = DiplomacyType.None;
            // The enemy lists are checked first, so an enemy entry anywhere wins over any friendly
            // entry. For example, a player on the friendly list whose guild 12 is in m_enemyGuild
            // gets Enemy. A guild or alliance id of 0 means not given and never matches, even if a
            // list holds 0. The user id has no such guard.
            if (diplomacyInfo.m_enemyPlayer.Contains(gameUserId) ||
                (diplomacyInfo.m_enemyGuild.Contains(guildId) && guildId != 0) ||
                (diplomacyInfo.m_enemyAllience.Contains(allienceId) && allienceId != 0))
            {
                type = DiplomacyType.Enemy;
            }
            else if (diplomacyInfo.m_friendlyPlayer.Contains(gameUserId) ||
                     (diplomacyInfo.m_friendlyGuild.Contains(guildId) && guildId != 0) ||
                     (diplomacyInfo.m_friendlyAllience.Contains(allienceId) && allienceId != 0))
            {
                type = DiplomacyType.Friend;
            }

            return type;
        }

        /// <summary>
        /// Rebuilds an occupation snapshot from its proto. The star field id and version are
        /// copied, then four lists are filled in proto order: guild to solar systems, alliance to
        /// solar systems, guild simple infos and alliance simple infos.
        /// </summary>
        public static StarMapGuildOccupyStaticInfo Convert2StarMapGuildOccupyStaticInfo(
            ProStarMapGuildOccupyStaticInfo proInfo)
        {
            var info = new StarMapGuildOccupyStaticInfo();
            info.m_starFieldId = proInfo.StarFieldId;
            info.m_version = proInfo.Version;
            foreach (var proGuildInfo in proInfo.GuildOccupyInfoList)
            {
                var guildOccupyInfo = new StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo();
                guildOccupyInfo.m_guildId = proGuildInfo.GuildId;
                // The id list is assigned from the proto field as it stands, not filled element by
                // element as in the reverse converter.
                guildOccupyInfo.m_solarSystemIdList = proGuildInfo.OccupySolarSystemList;
                info.m_guildOccupyInfoList.Add(guildOccupyInfo);
            } 
            
            foreach (var proAllianceInfo in proInfo.AllianceOccupyInfoList)
            {
                var allianceOccupyInfo = new StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo();
                allianceOccupyInfo.m_allianceId = proAllianceInfo.AllianceId;
                allianceOccupyInfo.m_solarSystemIdList = proAllianceInfo.OccupySolarSystemList;
                info.m_allianceOccupyInfoList.Add(allianceOccupyInfo);
            }
            
            foreach (var proGuildSimpleInfo in proInfo.GuildInfoList)
            {
                info.m_guildSimpleInfoList.Add(Convert2StarMapGuildSimpleInfo(proGuildSimpleInfo));
            }
            
            foreach (var proAllianceSimpleInfo in proInfo.AllianceInfoList)
            {
                info.m_allianceSimpleInfoList.Add(Convert2StarMapAllianceSimpleInfo(proAllianceSimpleInfo));
            }

            return info;
        }

        /// <summary>
        /// Inverse of Convert2StarMapGuildOccupyStaticInfo: it fills the same four lists in the
        /// same order and uses the simple-info converters below for the last two.
        /// </summary>
        public static ProStarMapGuildOccupyStaticInfo Convert2ProStarMapGuildOccupyStaticInfo(StarMapGuildOccupyStaticInfo info)
        {
            var proInfo = new ProStarMapGuildOccupyStaticInfo();
            proInfo.StarFieldId = info.m_starFieldId;
            proInfo.Version = info.m_version;
            foreach (var guildInfo in info.m_guildOccupyInfoList)
            {
                var proGuildInfo = new ProGuildOccupySolarSystemInfo();
                proGuildInfo.GuildId = guildInfo.m_guildId;
                // AddRange appends into the list the new proto object already holds;
                // OccupySolarSystemList is only read here, never assigned.
                proGuildInfo.OccupySolarSystemList.AddRange(guildInfo.m_solarSystemIdList);
                proInfo.GuildOccupyInfoList.Add(proGuildInfo);
            } 
            
            foreach (var allianceInfo in info.m_allianceOccupyInfoList)
            {
                var proAllianceInfo = new ProAllianceOccupySolarSystemInfo();
                proAllianceInfo.AllianceId = allianceInfo.m_allianceId;
                proAllianceInfo.OccupySolarSystemList.AddRange(allianceInfo.m_solarSystemIdList);
                proInfo.AllianceOccupyInfoList.Add(proAllianceInfo);
            }
            
            foreach (var guildSimpleInfo in info.m_guildSimpleInfoList)
            {
                proInfo.GuildInfoList.Add(Convert2ProStarMapGuildSimpleInfo(guildSimpleInfo));
            }
            
            foreach (var allianceSimpleInfo in info.m_allianceSimpleInfoList)
            {
                proInfo.AllianceInfoList.Add(Convert2ProStarMapAllianceSimpleInfo(allianceSimpleInfo));
            }

            return proInfo;
        }
        
        /// <summary>
        /// Dynamic occupation data is one entry per solar system, keyed by SolarSystemID, holding a
        /// flourish value and a battle flag. Proto IsInBattle maps to m_isInGuildBattle, and
        /// entries keep their proto order.
        /// </summary>
        public static StarMapGuildOccupyDynamicInfo Convert2StarMapGuildOccupyDynamicInfo(
            ProStarMapGuildOccupyDynamicInfo proInfo)
        {
            var info = new StarMapGuildOccupyDynamicInfo();
            info.m_starFieldId = proInfo.StarFieldId;
            info.m_version = proInfo.Version;
            foreach (var proSolarInfo in proInfo.SolarSystemInfo)
            {
                var dynamicInfo = new StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo
                {
                    m_solarSystemId = proSolarInfo.SolarSystemID,
                    m_flourishValue = proSolarInfo.FlourishValue,
                    m_isInGuildBattle = proSolarInfo.IsInBattle
                };
                info.m_solarSystemDynamicInfoList.Add(dynamicInfo);
            }

            return info;
        }

        /// <summary>
        /// Inverse of the converter above. An empty m_solarSystemDynamicInfoList gives a proto with
        /// only the star field id and version set.
        /// </summary>
        public static ProStarMapGuildOccupyDynamicInfo Convert2ProStarMapGuildOccupyDynamicInfo(StarMapGuildOccupyDynamicInfo info)
        {
            var proInfo = new ProStarMapGuildOccupyDynamicInfo();
            proInfo.StarFieldId = info.m_starFieldId;
            proInfo.Version = info.m_version;
            foreach (var dynamicInfo in info.m_solarSystemDynamicInfoList)
            {
                var proSolarInfo = new ProSolarSystemDynamicInfo
                {
                    SolarSystemID = dynamicInfo.m_solarSystemId,
                    FlourishValue = dynamicInfo.m_flourishValue,
                    IsInBattle = dynamicInfo.m_isInGuildBattle,
                };
                proInfo.SolarSystemInfo.Add(proSolarInfo);
            }

            return proInfo;
        }

        /// <summary>
        /// Copies fields one to one. The logo is the only nested value and is converted by
        /// Convert2GuildLogoInfo; the alliance id is carried so a guild can be tied to its alliance
        /// entry.
        /// </summary>
        public static StarMapGuildSimpleInfo Convert2StarMapGuildSimpleInfo(ProStarMapGuildSimpleInfo proInfo)
        {
            return new StarMapGuildSimpleInfo
            {
                m_guildId = proInfo.GuildId,
                m_name = proInfo.Name,
                m_codeName = proInfo.CodeName,
                m_logoInfo = Convert2GuildLogoInfo(proInfo.LogoInfo),
                m_allianceId = proInfo.AllianceId
            };
        }

        public static ProStarMapGuildSimpleInfo Convert2ProStarMapGuildSimpleInfo(StarMapGuildSimpleInfo info)
        {
            return new ProStarMapGuildSimpleInfo
            {
                GuildId = info.m_guildId,
                Name = info.m_name,
                CodeName = info.m_codeName,
                LogoInfo = Convert2ProGuildLogoInfo(info.m_logoInfo),
                AllianceId = info.m_allianceId
            };
        }

        /// <summary>
        /// Alliance counterpart of the guild simple-info converter. It has no code name, and its
        /// logo goes through Convert2AllianceLogoInfo.
        /// </summary>
        public static StarMapAllianceSimpleInfo Convert2StarMapAllianceSimpleInfo(ProStarMapAllianceSimpleInfo proInfo)
        {
            return new StarMapAllianceSimpleInfo
            {
                m_allianceId = proInfo.AllianceId,
                m_name = proInfo.Name,
                m_logoInfo = Convert2AllianceLogoInfo(proInfo.LogoInfo)
            };
        }

        public static ProStarMapAllianceSimpleInfo Convert2ProStarMapAllianceSimpleInfo(StarMapAllianceSimpleInfo info)
        {
            return new ProStarMapAllianceSimpleInfo
            {
                AllianceId = info.m_allianceId,
                Name = info.m_name,
                LogoInfo = Convert2ProAllianceLogoInfo(info.m_logoInfo)
            };
        }
        
        /// <summary>
        /// Decodes a bit mask in which set bit i means the FleetPosition whose value is i. Only
        /// bits 0 to 2 are read, so higher bits are ignored. Example: flag 5 (binary 101) gives
        /// positions 0 and 2, and flag 0 gives an empty list.
        /// </summary>
        public static List<FleetPosition> GetGuildFleetPositionListByFlag(uint fleetPositionFlag)
        {
            List<FleetPosition> ret = new List<FleetPosition>();
            for (ushort i = 0; i < 3; ++i)
            {
                FleetPosition fleetPosition = (FleetPosition) i;
                // << binds tighter than &, so this tests fleetPositionFlag & (1 << i).
                if ((fleetPositionFlag & 1 << i) != 0)
                {
                    ret.Add(fleetPosition);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns false with FormationType.None and FormationCreatingInfo.Default only when confId
        /// has no config. Otherwise it returns true, even for an unrecognised formation type, which
        /// falls to the default branch.
        /// </summary>
        public static bool CreateFormationInfoByGuildFleetFormationConfId(int confId, out FormationType formationType, out FormationCreatingInfo info)
        {
            var fleetFormationConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFleetFormationInfo(confId);
            if (fleetFormationConfInfo == null)
            {
                info = FormationCreatingInfo.Default;
                formationType = FormationType.None;
                return false;
            }

            // Every known type reads FormationParams[0] to [2], so those configs need at least
            // three params or the indexing throws. Param 3 is optional and becomes 0 when absent.
            // For Default and WildGoose, param 2 is a flag that is true when nonzero: params [a,
            // b, 0.5] give true and a fourth value of 0. Ellipsoid and SquareMatrix pass param 2
            // on as a number.
            switch ((FormationType) fleetFormationConfInfo.FormationType)
            {
                case FormationType.Default:
                {
                    formationType = FormationType.Default;
                    info = FormationCreatingInfo.CreateFormationInfoDefaultType(
                        fleetFormationConfInfo.FormationParams[0],
                        fleetFormationConfInfo.FormationParams[1],
                        fleetFormationConfInfo.FormationParams[2] == 0.0f ? false : true,
                        fleetFormationConfInfo.FormationParams.Count > 3 ? fleetFormationConfInfo.FormationParams[3] : 0.0f);
                }
                    break;
                case FormationType.Ellipsoid:
                {
                    formationType = FormationType.Ellipsoid;
                    info = FormationCreatingInfo.CreateFormationInfoEllipsoid(
                        fleetFormationConfInfo.FormationParams[0],
                        fleetFormationConfInfo.FormationParams[1],
                        fleetFormationConfInfo.FormationParams[2],
                        fleetFormationConfInfo.FormationParams.Count > 3 ? fleetFormationConfInfo.FormationParams[3] : 0.0f);
                }
                    break;
                case FormationType.WildGoose:
                {
                    formationType = FormationType.WildGoose;
                    info = FormationCreatingInfo.CreateFormationInfoWildGoose(
                        fleetFormationConfInfo.FormationParams[0],
                        fleetFormationConfInfo.FormationParams[1],
                        fleetFormationConfInfo.FormationParams[2] == 0.0f ? false : true,
                        fleetFormationConfInfo.FormationParams.Count > 3 ? fleetFormationConfInfo.FormationParams[3] : 0.0f);
                }
                    break;
                case FormationType.SquareMatrix:
                {
                    formationType = FormationType.SquareMatrix;
                    info = FormationCreatingInfo.CreatFormationInfoSquareMatrix(
                        fleetFormationConfInfo.FormationParams[0],
                        fleetFormationConfInfo.FormationParams[1],
                        fleetFormationConfInfo.FormationParams[2],
                        fleetFormationConfInfo.FormationParams.Count > 3 ? fleetFormationConfInfo.FormationParams[3] : 0.0f);
                }
                    break;
                // An unknown type still reports success, but with Default type and default
                // creation info.
                default:
                    formationType = FormationType.Default;
                    info = FormationCreatingInfo.Default;
                    break;
            }

            return true;
        }
        
        /// <summary>
        /// The result always lies exactly radius from srcPostion, because x²+y²+z² =
        /// radius²·(cos²lat·(cos²lon+sin²lon)+sin²lat) = radius². It lies on the sphere's surface,
        /// never inside it. Both angles are drawn over a full turn. Example: radius 10 with both
        /// draws 0 gives srcPostion + (10, 0, 0).
        /// </summary>
        public static Vector3D GetRandomPostionInSphere(Vector3D srcPostion, int radius, System.Random random)
        {
            double longitude = random.NextDouble();
            double latitude = random.NextDouble();

            double x = radius * Math.Cos(latitude * 2.0 * Math.PI) * Math.Cos(longitude * 2.0 * Math.PI);
            double y = radius * Math.Cos(latitude * 2.0 * Math.PI) * Math.Sin(longitude * 2.0 * Math.PI);
            double z = radius * Math.Sin(latitude * 2.0 * Math.PI);

            return new Dest.Math.Vector3D(srcPostion.x + x, srcPostion.y + y, srcPostion.z + z);
        }

        /// <summary>
        /// A quest level is used unchanged. Both signal variants go through
        /// GetQuestLevelBySignalDifficult, so equal inputs give equal scene levels.
        /// </summary>
        public static int Convert2SceneLevelByQuestLevel(int questLevel)
        {
            return questLevel;
        }
        
        public static int Convert2SceneLevelBySignalLevel(int signalLevel)
        {
            return GetQuestLevelBySignalDifficult(signalLevel);
        }
        
        public static int Convert2SceneLevelBySolarSystemSignalDifficult(int difficultLevel)
        {
            return GetQuestLevelBySignalDifficult(difficultLevel);
        }
        
        /// <summary>
        /// Collects every planet that passes condition, then picks one uniformly with
        /// rand.Next(count), which is in [0, count). No random draw happens when nothing matches.
        /// </summary>
        static GDBPlanetInfo GetRandomPlanetFromSolarSystemInfo(System.Random rand, GDBSolarSystemInfo solarSystemInfo, System.Func<GDBPlanetInfo,bool> condition)
        {
            List<GDBPlanetInfo> planetList = new List<GDBPlanetInfo>();

            foreach (GDBPlanetInfo planet in solarSystemInfo.Planets)
            {
                if (condition(planet))
                {
                    planetList.Add(planet);
                }
            }

            if (planetList.Count == 0)
            {
                //星系中不存在满足condition的行星
                return null;
            }

            return planetList[rand.Next(planetList.Count)];
        }

        /// <summary>
        /// Builds a unit direction randDir and a distance range [minDist, maxDist), then combines
        /// them at the end around the planet centre. The sided cases treat the coordinate origin as
        /// the sun's position. Distances are computed in float from the planet radius and then
        /// widened to double.
        /// </summary>
        static Vector3D GetUniversePosForPlanetByNearCelestialType(
            System.Random rand,
            GDBPlanetInfo planetInfo,
            DynamicSceneNearCelestialType nearCelestialType)
        {
            Vector3D randDir = Vector3D.zero;
            double minDist = 0;
            double maxDist = 0;

            switch (nearCelestialType)
            {
                // Here minDist equals maxDist, so the distance is fixed: radius 1000 always gives
                // 1800.
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseTo:
                    {
                        minDist = (float)planetInfo.Radius * 1.8f;
                        maxDist = minDist;

                        // Each component is drawn in [-1,1), so the direction can point into any
                        // octant. If all three components are zero, Normalize gets a zero vector.
                        randDir = new Vector3D(rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0);
                        randDir.Normalize();
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_Near:
                    {
                        // The distance is uniform in [1.5R, 10R): radius 1000 gives 1500 to 10000.
                        minDist = (float)planetInfo.Radius * 1.5f;
                        maxDist = (float)planetInfo.Radius * 10f;

                        randDir = new Vector3D(rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0);
                        randDir.Normalize();
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToSunSide:
                    {
                        minDist = (float)planetInfo.Radius * 1.8f;
                        maxDist = minDist;

                        // baseDir points from the planet toward the origin. A unit axis
                        // perpendicular to it is spun randomly by 0 to 360 degrees around baseDir.
                        // baseDir is then tilted about that axis by 0 to 60 degrees, giving a
                        // direction within a 60-degree cone facing the origin.
                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360.0, baseDir) * dir1;

                        var randDir2 = Quaternion.AngleAxis(rand.NextDouble() * 60.0, dir1) * baseDir;
                        randDir = randDir2.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToDawnSide:
                    {
                        minDist = (float)planetInfo.Radius * 1.8f;
                        maxDist = minDist;

                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360.0, baseDir) * dir1;

                        // A narrower 30-degree cone is drawn, then turned 90 degrees one way or
                        // the other about Vector3D.up with equal chance. This moves the direction
                        // sideways from the line to the origin in the horizontal plane.
                        Vector3D dirtemp2 = Quaternion.AngleAxis(rand.NextDouble() * 30.0, dir1) * baseDir;

                        Vector3D dirtemp = Quaternion.AngleAxis((rand.NextDouble() < 0.5 ? -90 : 90), Vector3D.up) * dirtemp2;

                        randDir = dirtemp.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToShadowSide:
                    {
                        minDist = (float)planetInfo.Radius * 1.8f;
                        maxDist = minDist;

                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360.0, baseDir) * dir1;

                        var randDir2 = Quaternion.AngleAxis(rand.NextDouble() * 60.0, dir1) * baseDir;
                        // A 180-degree turn about Vector3D.up reverses the horizontal part of the
                        // direction toward the origin and keeps its up component.
                        Vector3D dirtemp = Quaternion.AngleAxis(180, Vector3D.up) * randDir2;
                        randDir = dirtemp.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearSunSide:
                    {
                        // The sun, dawn and shadow variants below repeat the CloseTo direction
                        // logic, but use the Near distance range of [1.5R, 10R).
                        minDist = (float)planetInfo.Radius * 1.5f;
                        maxDist = (float)planetInfo.Radius * 10f;

                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360, baseDir) * dir1;

                        var randDir3 = Quaternion.AngleAxis(rand.NextDouble() * 60, dir1) * baseDir;
                        randDir = randDir3.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearDawnSide:
                    {
                        minDist = (float)planetInfo.Radius * 1.5f;
                        maxDist = (float)planetInfo.Radius * 10f;

                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360, baseDir) * dir1;

                        var dirtemp2 = Quaternion.AngleAxis(rand.NextDouble() * 30, dir1) * baseDir;

                        Vector3D dirtemp3 = Quaternion.AngleAxis((rand.NextDouble() < 0.5 ? -90 : 90), Vector3D.up) * dirtemp2;
                        randDir = dirtemp3.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearShadowSide:
                    {
                        minDist = (float)planetInfo.Radius * 1.5f;
                        maxDist = (float)planetInfo.Radius * 10f;

                        Vector3D baseDir = Vector3D.zero - new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ);
                        baseDir.Normalize();

                        var dir1 = Vector3D.GetNormalizedVerticalVector(baseDir);
                        dir1 = Quaternion.AngleAxis(rand.NextDouble() * 360, baseDir) * dir1;

                        var dirtemp2 = Quaternion.AngleAxis(rand.NextDouble() * 60, dir1) * baseDir;
                        Vector3D dirtemp3 = Quaternion.AngleAxis(180, Vector3D.up) * dirtemp2;
                        randDir = dirtemp3.normalized;
                    }
                    break;
                case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearMoon:
                    // A planet without moons falls back to the Near case. That recursion is one
                    // level deep, because the Near case does not recurse.
                    if (planetInfo.Moons.Count == 0)
                    {
                        return GetUniversePosForPlanetByNearCelestialType(rand, planetInfo,
                            DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_Near);
                    }

                    var moonInfo = planetInfo.Moons[rand.Next(planetInfo.Moons.Count)];

                    const float minApproachFactor = 1.5f;
                    const float maxApproachFactor = 3.0f;

                    // The distance from the moon is uniform in [1.5, 3.0) times the moon radius:
                    // moon radius 200 gives 300 to 600.
                    double distFromMoon = moonInfo.Radius *
                                          (minApproachFactor + rand.NextDouble() * (maxApproachFactor - minApproachFactor));

                    randDir = new Vector3D(rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0, rand.NextDouble() * 2.0 - 1.0);
                    randDir.Normalize();

                    // Returns at once, skipping the shared distance code at the end of the method;
                    // the offset is taken from the moon, not the planet.
                    var posNearMoon = new Vector3D(moonInfo.LocationX, moonInfo.LocationY, moonInfo.LocationZ) +
                                      randDir * distFromMoon;

                    return posNearMoon;
                default:
                    // Any value not listed, including DynamicSceneNearCelestialType_None, logs an
                    // error and returns the zero vector.
                    CommonLogHelper.LogImp.ErrorLog(false, 
                        "ServerSolarSystem::GetUniversePosForPlanetByNearCelestialType error. nearCelestialType={0}",nearCelestialType.ToString());
                    return Vector3D.zero;
            }

            // When minDist equals maxDist, a random number is still drawn, but it has no effect on
            // the result.
            double dist = minDist + rand.NextDouble() * (maxDist - minDist);
            return new Vector3D(planetInfo.LocationX, planetInfo.LocationY, planetInfo.LocationZ) + randDir * dist;
        }
        
        /// <summary>
        /// 在星系中获取个行星附近随机点
        /// </summary>
        /// <returns>The random location near planet.</returns>
        /// <param name="rand">Rand.</param>
        public static Vector3D GetRandomLocationNearPlanet(
            System.Random rand, 
            GDBSolarSystemInfo solarSystemInfo, 
            DynamicSceneNearCelestialType nearType)
        {
            // Every planet qualifies. A solar system with no planets falls back to a standalone
            // point that ignores the solar system.
            GDBPlanetInfo targetPlanetInfo = GetRandomPlanetFromSolarSystemInfo(rand, solarSystemInfo, planet => true);
            if (targetPlanetInfo != null)
            {
                return GetUniversePosForPlanetByNearCelestialType(rand, targetPlanetInfo, nearType);
            }
            else
            {
                return GetRandomStandaloneLocation(rand);
            }
        }

        /// <summary>
        /// 随机星系外部区域点
        /// </summary>
        /// <returns>The random location standalone.</returns>
        /// <param name="rand">Rand.</param>
        public static Vector3D GetRandomStandaloneLocation(System.Random rand)
        {
            // Each coordinate is drawn on its own in [0, 9e11), so the points lie only in the
            // positive octant of a cube with side 9e11.
            const double solarSystemRandomRange = 9e11;

            return new Vector3D()
            {
                x = rand.NextDouble() * solarSystemRandomRange,
                y = rand.NextDouble() * solarSystemRandomRange,
                z = rand.NextDouble() * solarSystemRandomRange,
            };
        }
        
        /// <summary>
        /// Returns the first configured guild building location whose type matches. A null solar
        /// system gives the zero vector. When no entry matches, it logs an error and falls back to
        /// a random dynamic-scene location with near type None; rand is used only in that fallback.
        /// </summary>
        public static Vector3D GetGuildBuildingLocation(
            System.Random rand, 
            GDBSolarSystemInfo solarSystemInfo,
            GuildBuildingType buildingType)
        {
            if (solarSystemInfo == null)
            {
                return Vector3D.zero;
            }
            
            foreach (var location in solarSystemInfo.GuildBuildingLocationList)
            {
                if (location.BuildingType == (int) buildingType)
                {
                    // Convert2MathLibVector turns the config location into the Vector3D type used
                    // here.
                    return Convert2MathLibVector(location.Location);
                }
            }
            
            CommonLogHelper.LogImp.ErrorLog(true, "{0} SolarSystemId={1} Can't find buildingType={2}", "GetGuildBuildingLocation",
                solarSystemInfo.Id, buildingType);
            return GetRandomLocationForDynamicScene(solarSystemInfo, ConfigDataHelper.ConfigDataLoader, DynamicSceneLocationType.DynamicSceneLocationType_Random, rand, DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_None);
        }
    }
}

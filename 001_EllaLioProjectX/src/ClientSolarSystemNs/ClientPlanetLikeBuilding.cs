/*
 * Client-side view of a planet-like building, built from a GDBPlanetLikeBuildingInfo record and
 * bound to a SimPlanetLikeBuilding for its location and rotation. It follows the moon's pattern
 * for naming and radius. Its art path comes from a different config table and folder.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine.Profiling;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientPlanetLikeBuilding :ClientSpaceObject
    {
        protected int m_confId;
        protected GDBPlanetLikeBuildingInfo m_confInfo;

        public ClientPlanetLikeBuilding(uint objId, GDBPlanetLikeBuildingInfo info, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            // info must not be null, because m_confId is copied from it right after assignment.
            m_confInfo = info;
            m_confId = m_confInfo.Id;
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_PlanetLikeBuilding;
        }

        public override string GetName()
        {
            if (ConfInfo.IsNeedLocalization)
            {
                return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(ConfInfo.LocalizationKey);
            }
            return ConfInfo.Name;
        }

        public string GetPlanetResPath()
        {
            // This is looked up in the planet-like building table, not in the GE res-path table
            // used by star, planet and moon. The path is built from the entry's ArtResource under
            // the Scenes folder rather than Scenes/Planet.
            ConfigDataPlanetLikeBuildingInfo artResPathInfo = m_spaceContext.GetConfigDataLoader()
                .GetConfigDataPlanetLikeBuildingInfo(ConfInfo.ArtResourcesId);
            if (artResPathInfo != null)
            {
                return CommonLogicUtil.GetPlanetArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/",
                    artResPathInfo.ArtResource);
            }

            // If there is no matching entry, there is no path, and CollectAllResources then adds
            // nothing.
            return null;
        }
        
        public override void CollectAllResources(List<string> resList)
        {
            string resPath = GetPlanetResPath();
            if (!string.IsNullOrEmpty(resPath))
            {
                resList.Add(resPath);
            }
        }
        
        public override float GetSpaceObjectRadiusMax()
        {
            return (float)ConfInfo.Radius;
        }

        public int ConfId
        {
            get
            {
                return m_confId;
            }
        }

        public GDBPlanetLikeBuildingInfo ConfInfo
        {
            get
            {
                return m_confInfo;
            }
        }

        public new SimPlanetLikeBuilding SimObject
        {
            get
            {
                return base.SimObject as SimPlanetLikeBuilding;
            }
            set
            {
                base.SimObject = value;
            }
        }
    }
}

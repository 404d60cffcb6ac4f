/*
 * Client-side view of a planet, built from a GDBPlanetInfo record, that also holds the ClientMoon
 * objects added to it through AddMoon. Position and rotation come from the SimPlanet bound through
 * the base class. The name, radius and art path are derived from config.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine.Profiling;
using Dest.Math;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientPlanet : ClientSpaceObject
    {
        protected int m_confId;
        protected GDBPlanetInfo m_confInfo;
        protected List<ClientMoon> m_moonList;

        /// <summary>
        /// The moon list is created first so AddMoon and MoonList work right after construction;
        /// info must not be null, since its Id is read here.
        /// </summary>
        public ClientPlanet(uint objId, GDBPlanetInfo info, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            m_moonList = new List<ClientMoon>();
            m_confInfo = info;
            m_confId = m_confInfo.Id;
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_Planet;
        }

        public override string GetName()
        {
            // Unlike the moon, the name is resolved through the solar-system config by this
            // planet's config id rather than taken from its own record.
            return CommonLogicUtil.GetPlanetName(m_spaceContext.GetGDBSolarSystemConf(), m_confId);
        }

        public void AddMoon(ClientMoon moon)
        {
            // There is no null or duplicate check, so the same moon added twice appears twice in
            // MoonList.
            m_moonList.Add(moon);
        }

        public string GetPlanetResPath()
        {
            ConfigDataGEResPathDataInfo artResPathInfo = m_spaceContext.GetConfigDataLoader()
                .GetConfigDataGEResPathDataInfo(ConfInfo.ArtResourcesId);
            if (artResPathInfo != null)
            {
                return CommonLogicUtil.GetPlanetArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/Planet/",
                    artResPathInfo.ResPath);
            }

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

        public GDBPlanetInfo ConfInfo
        {
            get
            {
                return m_confInfo;
            }
        }

        public new SimPlanet SimObject
        {
            get
            {
                return base.SimObject as SimPlanet;
            }
            set
            {
                base.SimObject = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers that change it change this planet's
        /// moons.
        /// </summary>
        public List<ClientMoon> MoonList
        {
            get
            {
                return m_moonList;
            }
        }
    }
}

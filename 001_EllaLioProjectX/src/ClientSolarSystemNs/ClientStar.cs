/*
 * Client-side view of a star, built from a GDBStarInfo record and bound to a SimStar for location
 * and rotation. Its radius and art path come from its config record. The path is resolved through
 * the GE res-path table under the Scenes/Planet folder, as for planets and moons.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine.Profiling;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientStar : ClientSpaceObject
    {
        protected int m_confId;
        protected GDBStarInfo m_confInfo;

        public ClientStar(uint objId, GDBStarInfo info, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            // info must not be null, because its Id is read right after it is stored.
            m_confInfo = info;
            m_confId = m_confInfo.Id;
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_Star;
        }

        public override string GetName()
        {
            // The star takes the solar system's name from the shared config rather than having a
            // name of its own.
            return CommonLogicUtil.GetSolarSystemName(m_spaceContext.GetGDBSolarSystemConf());
        }

        public string GetStarResPath()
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
            string resPath = GetStarResPath();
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

        public GDBStarInfo ConfInfo
        {
            get
            {
                return m_confInfo;
            }
        }

        /// <summary>
        /// Typed view over the base sim object; reads return null if the attached object is not a
        /// SimStar.
        /// </summary>
        public new SimStar SimObject
        {
            get
            {
                return base.SimObject as SimStar;
            }
            set
            {
                base.SimObject = value;
            }
        }
    }
}

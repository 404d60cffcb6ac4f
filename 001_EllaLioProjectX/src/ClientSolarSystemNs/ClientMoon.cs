/*
 * Client-side view of a moon, built from a GDBMoonInfo config record and later bound to a SimMoon
 * that supplies its position and rotation through the base class. Its name, collision radius and
 * art resource path all come from the config record. The path is looked up in the GE res-path
 * table by ArtResourcesId, and CollectAllResources appends it to a caller's list.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine.Profiling;


namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientMoon :ClientSpaceObject
    {
        protected int m_confId;
        protected GDBMoonInfo m_confInfo;

        /// <summary>
        /// info must not be null, since its Id is read at once; the same record backs ConfInfo,
        /// ConfId, GetName and the radius.
        /// </summary>
        public ClientMoon(uint objId, GDBMoonInfo info, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            m_confId = info.Id;
            m_confInfo = info;
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_Moon;
        }

        public override string GetName()
        {
            // Localized moons take their name from the GDB string table by LocalizationKey, and
            // all others use the raw Name from config.
            if (ConfInfo.IsNeedLocalization)
            {
                return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(ConfInfo.LocalizationKey);
            }
            return ConfInfo.Name;
        }

        public string GetMoonResPath()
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
            string resPath = GetMoonResPath();
            // A moon with no art entry yields null here and adds nothing, so this call only ever
            // puts non-empty paths into resList.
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

        public GDBMoonInfo ConfInfo
        {
            get
            {
                return m_confInfo;
            }
        }

        /// <summary>
        /// Hides the base property with a typed view: the getter returns null when the attached
        /// object is not a SimMoon, and the setter is public while the base setter is protected.
        /// </summary>
        public new SimMoon SimObject
        {
            get
            {
                return base.SimObject as SimMoon;
            }
            set
            {
                base.SimObject = value;
            }
        }
    }
}

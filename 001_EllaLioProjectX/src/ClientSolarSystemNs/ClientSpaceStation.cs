/*
 * Client-side space station built from a GDB station record. The constructor caches the record,
 * takes its Id as the config id, and loads the 3D config keyed by the record's ResId. The name
 * comes from the solar system config held by the space context plus that id. The art path and the
 * ship-around distance each look up the station resource config by ResId again on every call.
 * CollectAllResources adds the art path only when a resource row was found.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{

    public class ClientSpaceStation : ClientSpaceObject
    {
        protected int m_confId;
        protected GDBSpaceStationInfo m_confInfo;
        protected ConfigDataSpaceStation3DInfo m_conf3DInfo;

        public ClientSpaceStation(uint objId, GDBSpaceStationInfo confInfo, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            this.m_confInfo = confInfo;
            // ConfId is copied once from the record, so it stays tied to the record given here.
            this.m_confId = this.m_confInfo.Id;
            this.m_conf3DInfo = spaceContext.GetConfigDataLoader().GetConfigDataSpaceStation3DInfo(confInfo.ResId);
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_SpaceStation;
        }

        public override string GetName()
        {
            GDBSolarSystemInfo solarSystemInfo = this.m_spaceContext.GetGDBSolarSystemConf();
            return CommonLogicUtil.GetSpaceStationName(solarSystemInfo, this.m_confId);
        }

        public string GetSpaceStationResPath()
        {
            // ResId keys both this resource row and the 3D row loaded in the constructor.
            ConfigDataSpaceStationResInfo spaceStationResInfo = this.m_spaceContext.GetConfigDataLoader().GetConfigDataSpaceStationResInfo(this.ConfInfo.ResId);
            if (spaceStationResInfo != null)
            {
                return CommonLogicUtil.GetSpaceStationArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/", spaceStationResInfo.ArtResource);
            }

            // Null means no resource row exists. CollectAllResources skips null or empty paths, so
            // nothing is queued in that case.
            return null;
        }

        public override void CollectAllResources(List<string> resList)
        {
            string spaceResPath = this.GetSpaceStationResPath();
            if (!string.IsNullOrEmpty(spaceResPath))
            {
                resList.Add(spaceResPath);
            }
        }

        /// <summary>
        /// Takes ArroundDistance from the resource row, falling back to 20000 when no row exists
        /// for ResId.
        /// </summary>
        public float GetShipArroundDistance()
        {
            ConfigDataSpaceStationResInfo spaceStationResInfo = this.m_spaceContext.GetConfigDataLoader().GetConfigDataSpaceStationResInfo(this.ConfInfo.ResId);
            if (spaceStationResInfo != null)
            {
                return spaceStationResInfo.ArroundDistance;
            }

            return 20000f;
        }

        /// <summary>
        /// Returns 0 when there is no 3D row or it has no collision data.
        /// </summary>
        public override float GetSpaceObjectRadiusMax()
        {
            if (this.m_conf3DInfo != null && this.m_conf3DInfo.Collision != null)
            {
                return m_conf3DInfo.Collision.RadiusMax;
            }

            return 0f;
        }

        public int ConfId
        {
            get
            {
                return this.m_confId;
            }
        }

        public GDBSpaceStationInfo ConfInfo
        {
            get
            {
                return this.m_confInfo;
            }
        }

        public ConfigDataSpaceStation3DInfo Conf3DInfo
        {
            get
            {
                return this.m_conf3DInfo;
            }
        }

        /// <summary>
        /// Typed view of the base sim object. It is null when the attached object is not a
        /// SimStarGate or SimSpaceStation... specifically, null when it is not a SimSpaceStation.
        /// </summary>
        public new SimSpaceStation SimObject
        {
            get
            {
                return base.SimObject as SimSpaceStation;
            }
            set
            {
                base.SimObject = value;
            }
        }
    }
}

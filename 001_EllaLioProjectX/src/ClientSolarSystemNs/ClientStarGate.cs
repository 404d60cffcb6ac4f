/*
 * Client-side stargate built from a GDB stargate record. The constructor caches the record, takes
 * its Id as the config id, and loads the 3D config keyed by ConfTempleteId. That same template id
 * is used again, on every call, to fetch the stargate config for the art path and the ship-around
 * distance. The name and DestationSolarSystemId both come from the record's destination solar
 * system id.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{

    public class ClientStarGate : ClientSpaceObject
    {

        protected int m_confId;
        protected GDBStargateInfo m_confInfo;
        protected ConfigDataStargate3DInfo m_conf3DInfo;

        public ClientStarGate(uint objId, GDBStargateInfo confInfo, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            this.m_confInfo = confInfo;
            // ConfId is copied once from the record. Config lookups use ConfTempleteId instead, so
            // several gates can share one template.
            this.m_confId = this.m_confInfo.Id;
            this.m_conf3DInfo = spaceContext.GetConfigDataLoader().GetConfigDataStargate3DInfo(confInfo.ConfTempleteId);
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_StarGate;
        }

        public override string GetName()
        {
            // The name depends only on the destination system, so gates leading to the same system
            // get the same name.
            return CommonLogicUtil.GetStargateName(this.m_confInfo.DestSolarSystemId);
        }

        public string GetStarGateResPath()
        {
            ConfigDataStarGateInfo starGateInfo = this.m_spaceContext.GetConfigDataLoader().GetConfigDataStarGateInfo(this.ConfInfo.ConfTempleteId);
            if (starGateInfo != null)
            {
                return CommonLogicUtil.GetStarGateArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/", starGateInfo.ArtResource);
            }

            // Null means there is no stargate config row for the template. CollectAllResources
            // then adds nothing.
            return null;
        }

        public override void CollectAllResources(List<string> resList)
        {
            string ssp = this.GetStarGateResPath();
            if (!string.IsNullOrEmpty(ssp))
            {
                resList.Add(ssp);
            }
        }

        /// <summary>
        /// Takes ArroundDistance from the template's config row, falling back to 20000 when there
        /// is no row.
        /// </summary>
        public float GetShipArroundDistance()
        {
            ConfigDataStarGateInfo starGateInfo = this.m_spaceContext.GetConfigDataLoader().GetConfigDataStarGateInfo(this.ConfInfo.ConfTempleteId);
            if (starGateInfo != null)
            {
                return starGateInfo.ArroundDistance;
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

        public GDBStargateInfo ConfInfo
        {
            get
            {
                return this.m_confInfo;
            }
        }

        public ConfigDataStargate3DInfo Conf3DInfo
        {
            get
            {
                return this.m_conf3DInfo;
            }
        }

        public int DestationSolarSystemId
        {
            get
            {
                return this.m_confInfo.DestSolarSystemId;
            }
        }

        /// <summary>
        /// Typed view of the base sim object. It is null when the attached object is not a
        /// SimStarGate.
        /// </summary>
        public new SimStarGate SimObject
        {
            get
            {
                return base.SimObject as SimStarGate;
            }
            set
            {
                base.SimObject = value;
            }
        }
    }
}

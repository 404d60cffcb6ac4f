/*
 * Client-side simple space object configured by a single confId. That id keys both its general
 * config row and its 3D config row. The art path is built from the general row's ArtResource under
 * the runtime assets root, and the collision radius comes from the 3D row. Its name is always
 * empty, and its scale is read from the attached SimSpaceSimpleObject.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using System.Collections.Generic;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientSpaceSimpleObject : ClientSpaceObject
    {
        protected ConfigDataSimpleObjectInfo m_confInfo;
        private ConfigDataSpaceSimpleObject3DInfo m_conf3DInfo;

        public ClientSpaceSimpleObject(uint objId, int confId, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            IConfigDataLoader config = spaceContext.GetConfigDataLoader();
            // The same confId looks up both rows, so the two config tables have to share ids.
            m_confInfo = config.GetConfigDataSimpleObjectInfo(confId);
            m_conf3DInfo = config.GetConfigDataSpaceSimpleObject3DInfo(confId);
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_SimpleObject;
        }

        public override string GetName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string when the config has no ArtResource. Otherwise the util combines
        /// the runtime assets root with the configured resource name.
        /// </summary>
        public string GetSpaceSimpleObjectArtResource()
        {
            if (!string.IsNullOrEmpty(this.ConfInfo.ArtResource))
            {
                return CommonLogicUtil.GetSimpleObjectArtResFullPath("Assets/GameProject/RuntimeAssets/", this.ConfInfo.ArtResource);
            }

            return string.Empty;
        }

        public override void CollectAllResources(List<string> resList)
        {
            resList.Add(this.GetSpaceSimpleObjectArtResource());
        }

        /// <summary>
        /// Returns 0 when there is no 3D config row or that row has no collision data.
        /// </summary>
        public override float GetSpaceObjectRadiusMax()
        {
            if (this.m_conf3DInfo != null && this.m_conf3DInfo.Collision != null)
            {
                return m_conf3DInfo.Collision.RadiusMax;
            }

            return 0f;
        }

        public ConfigDataSimpleObjectInfo ConfInfo
        {
            get
            {
                return this.m_confInfo;
            }
        }

        public ConfigDataSpaceSimpleObject3DInfo Conf3DInfo
        {
            get
            {
                return this.m_conf3DInfo;
            }
        }

        /// <summary>
        /// Typed view of the base sim object. It is null when the attached object is not a
        /// SimSpaceSimpleObject.
        /// </summary>
        public new SimSpaceSimpleObject SimObject
        {
            get
            {
                return base.SimObject as SimSpaceSimpleObject;
            }
            set
            {
                base.SimObject = value;
            }
        }

        public float Scale
        {
            get
            {
                return this.SimObject.Scale;
            }
        }
    }
}

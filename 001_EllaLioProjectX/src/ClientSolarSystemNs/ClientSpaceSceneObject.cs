/*
 * Client-side static scene object whose asset comes from one entry of a scene 3D config. The
 * constructor looks up the scene by sceneConfId and keeps the entry at index. CollectAllResources
 * then reports that entry's asset path for loading. The object has no display name, and its scale
 * comes from the attached SimSpaceSimpleObject.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.SimSolarSystemNs;
using System.Collections.Generic;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientSpaceSceneObject : ClientSpaceObject
    {
        protected SceneObject3DInfo m_conf3DInfo;
        public ClientSpaceSceneObject(uint objId, int sceneConfId, int index, IClientSolarSytemSpaceContext spaceContext)
            : base(objId, spaceContext)
        {
            IConfigDataLoader config = spaceContext.GetConfigDataLoader();
            var sceneConfInfo = config.GetConfigDataScene3DInfo(sceneConfId);
            // index must fall within SceneObjectList, or the list indexer throws.
            m_conf3DInfo = sceneConfInfo.SceneObjectList[index];
        }

        public override SpaceObjectType GetInstanceType()
        {
            return SpaceObjectType.SpaceObjectType_SceneObject;
        }

        public override string GetName()
        {
            return string.Empty;
        }

        public override void CollectAllResources(List<string> resList)
        {
            resList.Add(m_conf3DInfo.AssetPath);
        }

        public SceneObject3DInfo Conf3DInfo
        {
            get
            {
                return m_conf3DInfo;
            }
        }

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
                // Falls back to 1, meaning unscaled, when no SimSpaceSimpleObject is attached.
                return null == this.SimObject ? 1f : this.SimObject.Scale;
            }
        }
    }
}

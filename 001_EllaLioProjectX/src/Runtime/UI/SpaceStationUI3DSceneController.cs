using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The station's 3D scene: its buildings (each marked by a SpaceStationUI3DSceneObjectDesc)
    /// and the camera platform that turns around them and reports the building tapped.
    /// </summary>
    public class SpaceStationUI3DSceneController : UIControllerBase
    {
        private readonly List<SpaceStationUI3DSceneObjectDesc> m_buildingDescList = new List<SpaceStationUI3DSceneObjectDesc>();
        private SpaceStationUICameraOperationController m_cameraOperationCtrl;

        /// <summary>
        /// The camera controller on the scene's camera platform; the BG task creates it after
        /// this controller, so it is looked up on first use.
        /// </summary>
        public SpaceStationUICameraOperationController CameraOperationCtrl
        {
            get
            {
                if (m_cameraOperationCtrl == null)
                {
                    m_cameraOperationCtrl = GetComponentInChildren<SpaceStationUICameraOperationController>(true);
                }
                return m_cameraOperationCtrl;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_buildingDescList.Clear();
            m_buildingDescList.AddRange(GetComponentsInChildren<SpaceStationUI3DSceneObjectDesc>(true));
        }

        public SpaceStationUI3DSceneObjectDesc GetSpaceStationBuildingDesc(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType)
        {
            if (m_buildingDescList.Count == 0)
            {
                m_buildingDescList.AddRange(GetComponentsInChildren<SpaceStationUI3DSceneObjectDesc>(true));
            }
            return m_buildingDescList.Find((desc) => desc != null && desc.m_buildingType == buildingType);
        }

        public void SetSpaceStationBuildingUnlock(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType, bool isUnlock)
        {
            var desc = GetSpaceStationBuildingDesc(buildingType);
            if (desc != null)
            {
                desc.SetUnlock(isUnlock);
            }
        }

        /// <summary>
        /// The headquarter carries the marks of the quests the station's NPCs offer and wait for.
        /// </summary>
        public void SetHeadQuarterQuestState(bool hasQuest2Accept, bool hasQuest2Complete)
        {
            var desc = GetSpaceStationBuildingDesc(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.HeadQuarter);
            if (desc != null)
            {
                desc.SetQuestState(hasQuest2Accept, hasQuest2Complete);
            }
        }
    }
}

/*
 * Extends the spaceship LOD dispatch for the player's own ship. When a level's controllers are
 * created, it sets shadow casting and receiving from the player's graphic quality setting. It also
 * attaches an extra per-level self-ship controller that is given the ship radius. After each level
 * switch it publishes that level's extra controller through CurrSelfSpaceShipLODCtrl.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SelfSpaceShipControllerLODDispatch : SpaceShipControllerLODDispatch
    {
        protected SelfSpaceShipLODController m_currSelfSpaceShipLODCtrl;

        /// <summary>
        /// Indexed by LOD level, in parallel with the base class's m_LODCtrls; a slot is filled
        /// when its level's object is first created.
        /// </summary>
        protected SelfSpaceShipLODController[] m_selfShipLODCtrl = new SelfSpaceShipLODController[(int)LODPropDefine.LODLevel.NotExist];

        /// <summary>
        /// Read by LOD level as an index, so entry order must match level order: the first entry is
        /// for level 0, the second for level 1, the third for level 2.
        /// </summary>
        protected ControllerDesc[] m_selfShipLODCtrlsDesc = new ControllerDesc[]
        {
            new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SelfSpaceShipLOD0Controller"),
                m_ctrlName = "SelfSpaceShipExtraController"
            },
            new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SelfSpaceShipLOD1Controller"),
                m_ctrlName = "SelfSpaceShipExtraController"
            },
            new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SelfSpaceShipLOD2Controller"),
                m_ctrlName = "SelfSpaceShipExtraController"
            }
        };

        public override ILODController CreateLODController(GameObject LODGameObject, int LODLevel)
        {
            ILODController lodController = base.CreateLODController(LODGameObject, LODLevel);

            LogicBlockUserSettingClient lbUserSetting =
                (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBUserSetting();
            LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel = lbUserSetting.GetGraphicQualityLevel();
            (lodController as SpaceShipLODController).SetShipReceiveAndCastShadow(graphicQualityLevel >= LogicBlockUserSettingClient.GraphicQualityLevel.Medium);

            m_selfShipLODCtrl[LODLevel] = CreateSelfShipExtraCtrl(LODGameObject, LODLevel);
            m_selfShipLODCtrl[LODLevel].SetShipRadius(GetShipRadius());
            return lodController;
        }


        public SelfSpaceShipLODController CurrSelfSpaceShipLODCtrl
        {
            get
            {
                return m_currSelfSpaceShipLODCtrl;
            }
            set
            {
                m_currSelfSpaceShipLODCtrl = value;
            }
        }
              
        protected override void PostLODLevelChanged(int LODLevel)
        {
            // Set before the base call so any handling triggered by the base post-change step
            // already sees the new level's extra controller.
            CurrSelfSpaceShipLODCtrl = m_selfShipLODCtrl[LODLevel];
            base.PostLODLevelChanged(LODLevel);
        }

        protected SelfSpaceShipLODController CreateSelfShipExtraCtrl(GameObject LODGameObject, int LODLevel)
        {
            var ctrl = AddControllerToGameObject(LODGameObject, m_selfShipLODCtrlsDesc[LODLevel].m_attachPath, m_selfShipLODCtrlsDesc[LODLevel].m_ctrlTypeDNName,
                m_selfShipLODCtrlsDesc[LODLevel].m_ctrlName) as SelfSpaceShipLODController;
            // Fields are bound right after the extra controller is attached, once the level's main
            // controllers have already bound theirs in CreateLODController.
            ctrl.BindFields();
            return ctrl;
        }
    }
}

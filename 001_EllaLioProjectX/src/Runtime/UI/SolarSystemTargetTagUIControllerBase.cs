using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// What the four HUD tag styles of a target share: the target icon (the HUD ship group for
    /// ships, an image for everything else), the notice icon and the PVP flag.
    /// </summary>
    public abstract class SolarSystemTargetTagUIControllerBase : UIControllerBase
    {
        [AutoBind("./TargetGroup")]
        public CommonUIStateController m_targetGroupStateCtrl;

        [AutoBind("./TargetGroup/TargetImage")]
        public CommonUIStateController m_targetImageStateCtrl;

        [AutoBind("./TargetGroup/TeamImage-")]
        public CommonUIStateController m_teamImageSubtractionSignCtrl;

        [AutoBind("./TargetGroup/ShipImage=")]
        public CommonUIStateController m_teamImageequalSignCtrl;

        [AutoBind("./TargetGroup/CaptainImage+")]
        public CommonUIStateController m_teamImageAddSignCtrl;

        [AutoBind("./TargetTypeIconImg")]
        public Image m_targetTypeIconImg;

        [AutoBind("./TargetSpecialIconRoot/TargetNoticeRoot")]
        public CommonUIStateController m_targetNoticeCtrl;

        [AutoBind("./TargetSpecialIconRoot/TargetPVPRoot")]
        public CommonUIStateController m_targetPVPCtrl;

        /// <summary>
        /// Ships (unless they stand in for a building) show the HUD ship group in the subscript
        /// and colour states given; every other target shows its type sprite instead. A null
        /// sprite keeps the image's current sprite.
        /// </summary>
        public void SetTargetIconStyle(SpaceObjectType objType, bool isFakeBuildingNpc, string hudSubscriptState, string hudColorState, Sprite sprite)
        {
            bool isShip = !isFakeBuildingNpc && IsShipType(objType);
            UnityUtil.SetGameObjectActive(m_targetGroupStateCtrl.gameObject, isShip);
            UnityUtil.SetGameObjectActive(m_targetTypeIconImg.gameObject, !isShip);
            if (!isShip)
            {
                if (sprite != null)
                {
                    m_targetTypeIconImg.sprite = sprite;
                }
                return;
            }
            // The subscript state decides which sign images are active; the colour goes to the
            // active ones only, so the subscript is set first.
            m_targetGroupStateCtrl.SetToUIStateExtra(hudSubscriptState);
            SetColorStateIfActive(m_targetImageStateCtrl, hudColorState);
            SetColorStateIfActive(m_teamImageSubtractionSignCtrl, hudColorState);
            SetColorStateIfActive(m_teamImageequalSignCtrl, hudColorState);
            SetColorStateIfActive(m_teamImageAddSignCtrl, hudColorState);
        }

        public void SetTargetNoticeType(string targetNoticeState)
        {
            m_targetNoticeCtrl.SetToUIStateExtra(targetNoticeState, false, false, null);
        }

        /// <summary>
        /// A null or empty state name shows the "Normal" flag.
        /// </summary>
        public void SetTargetPvpFlagState(string targetCrimeState)
        {
            m_targetPVPCtrl.SetToUIStateExtra(string.IsNullOrEmpty(targetCrimeState) ? "Normal" : targetCrimeState);
        }

        protected static bool IsShipType(SpaceObjectType objType)
        {
            return objType == SpaceObjectType.SpaceObjectType_PlayerShip
                || objType == SpaceObjectType.SpaceObjectType_NpcShip
                || objType == SpaceObjectType.SpaceObjectType_HiredCaptainShip;
        }

        private static void SetColorStateIfActive(CommonUIStateController stateCtrl, string hudColorState)
        {
            if (stateCtrl.gameObject.activeSelf)
            {
                stateCtrl.SetToUIStateExtra(hudColorState);
            }
        }
    }
}

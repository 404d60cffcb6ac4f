/*
 * Shows the captain slot of one production line. Once fields are bound, it creates one captain
 * icon from a prefab under a dummy node. Each UpdateSupCaptionInfo call then works out which
 * captain and blueprint apply, fills the icon and name, and switches the panel to one of five
 * named UI states. While the line is idle, the caller's selection decides; otherwise the line's
 * own captain and blueprint are used. Clicks on the remove button and on the whole panel are
 * passed on as events. OnBindFiledsCompleted must run before UpdateSupCaptionInfo, because it
 * creates the icon controller that the update uses.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceSupCaptionUIController : UIControllerBase
    {
        public event Action EventOnRemoveCaptainButtonClick;

        public event Action<LBProductionLine> EventOnCaptainPanelClick;

        /// <summary>
        /// Resolved when the field is initialized; the `as` cast gives null if the context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        protected ProjectXPlayerContext m_playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        /// <summary>
        /// Names of the panel's UI states, chosen by UpdateSupCaptionInfo and SetToNormalState.
        /// </summary>
        public const string NoCaptainMode = "Empty";
        public const string CaptainMode = "Captain";
        public const string CaptainCanNotAddMode = "CanNotAdd";
        public const string CaptainCanAddMode = "CanAdd";
        public const string NotCanUsedCaptin = "NoUseCapyain";

        /// <summary>
        /// Set on every UpdateSupCaptionInfo and sent with EventOnCaptainPanelClick; it is null
        /// before the first update.
        /// </summary>
        protected LBProductionLine m_currProducetionLine = null;
        /// <summary>
        /// The captain being displayed, or null when the resolved captain id is zero.
        /// </summary>
        protected LBStaticHiredCaptain m_workCaption = null;
        protected CommonCaptainIconUIController m_captainIconCtrl = null;
        protected const string CaptainIconItemName = "CommonCaptainUIPrefab";
        [AutoBind("./CaptainGroup/RemoveCaptainButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RemoveCaptainButton;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CaptainInfoPanelButton;
        [AutoBind("./CaptainGroup/CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainIconDummy;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainInfoPanelStateCtrl;
        [AutoBind("./CaptainGroup/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;

        protected override void OnBindFiledsCompleted()
        {
            // The icon prefab is fetched by name from a PrefabResourceContainer on this same
            // GameObject.
            PrefabResourceContainer prefabResContainer = base.gameObject.GetComponent<PrefabResourceContainer>();

            GameObject captainIconeItemGo;
            captainIconeItemGo = prefabResContainer.GetAsset<GameObject>(CaptainIconItemName);
            GameObject itemEffectIconGo = UnityEngine.Object.Instantiate(captainIconeItemGo);
            // Controllers on the new instance are created before GetComponent below reads its
            // CommonCaptainIconUIController.
            PrefabControllerCreater.CreateAllControllers(itemEffectIconGo);
            // Passing false keeps the prefab's local layout relative to the dummy, not its world
            // position.
            itemEffectIconGo.transform.SetParent(CaptainIconDummy.transform, false);
            m_captainIconCtrl = itemEffectIconGo.GetComponent<CommonCaptainIconUIController>();
            SetButtonClickListener("RemoveCaptainButton", OnRemoveCaptainButtonClic);
            SetButtonClickListener("CaptainInfoPanelButton", OnCaptainPanelClick);
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Example: an idle line with captainId 0, selectBlueprintId 5 and hasCanUsedCaptain false
        /// shows the NotCanUsedCaptin state and hides the remove button.
        /// </summary>
        public void UpdateSupCaptionInfo(LBProductionLine produceLine, int selectBlueprintId
            , ulong captainId, bool hasCanUsedCaptain, int count, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currProducetionLine = produceLine;
            // A working line ignores the captainId and selectBlueprintId arguments and uses its
            // own working captain and blueprint.
            ulong captainInstanceId = m_currProducetionLine.IsIdle() ? captainId : m_currProducetionLine.GetWorkingCaptainInstanceId();
            int blueprintId = m_currProducetionLine.IsIdle() ? selectBlueprintId : m_currProducetionLine.GetBlueprintId();
            // Zero means no captain, so the icon and name are left untouched and only the panel
            // state changes.
            if (captainInstanceId != 0)
            {
                m_workCaption = m_playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInstanceId);
                m_captainIconCtrl.SetCaptainInfo(m_workCaption, false, resDict, -1, DiplomacyState.Neutral, false);
                SetReduceCostInfo(blueprintId, captainInstanceId, count);
                CaptainNameText.text = m_workCaption.GetName();
                CaptainInfoPanelStateCtrl.SetToUIStateExtra(CaptainMode, false, true, null);
            }
            else
            {
                m_workCaption = null;
                // With no captain, an idle line offers adding one only once a blueprint is
                // selected. A busy line cannot take one at all.
                if (m_currProducetionLine.IsIdle())
                {
                    if (blueprintId != 0)
                    {
                        if (hasCanUsedCaptain)
                        {
                            CaptainInfoPanelStateCtrl.SetToUIStateExtra(CaptainCanAddMode, false, true, null);
                        }
                        else
                        {
                            CaptainInfoPanelStateCtrl.SetToUIStateExtra(NotCanUsedCaptin, false, true, null);
                        }                        
                    }
                    else
                    {
                        CaptainInfoPanelStateCtrl.SetToUIStateExtra(NoCaptainMode, false, true, null);
                    }
                }
                else
                {
                    CaptainInfoPanelStateCtrl.SetToUIStateExtra(CaptainCanNotAddMode, false, true, null);
                }
            }

            // This checks the caller's captainId, not the resolved id, so a working line's captain
            // is shown without a remove button.
            if (m_currProducetionLine.IsIdle() && captainId != 0)
            {
                RemoveCaptainButton.gameObject.SetActive(true);                
            }
            else
            {
                RemoveCaptainButton.gameObject.SetActive(false);
            }
        }

        public void ShowOrHidePanel(bool isShow)
        {
            UnityUtil.SetGameObjectActive(base.gameObject, isShow);
        }

        public void SetToNormalState()
        {
            CaptainInfoPanelStateCtrl.SetToUIStateExtra(NoCaptainMode, true, true, null);
            // Also makes the panel clickable again; UpdateSupCaptionInfo never changes
            // interactable.
            CaptainInfoPanelButton.interactable = true;
        }

        protected void SetReduceCostInfo(int blueprintId, ulong captainId, int count)
        {
        }

        protected void OnCaptainPanelClick(UIControllerBase uCtrl)
        {
            // With no subscribers the click does nothing.
            if (EventOnCaptainPanelClick != null)
            {
                EventOnCaptainPanelClick(m_currProducetionLine);
            }
        }

        protected void OnRemoveCaptainButtonClic(UIControllerBase uCtrl)
        {
            if (EventOnRemoveCaptainButtonClick != null)
            {
                EventOnRemoveCaptainButtonClick();
            }
        }
    }

}

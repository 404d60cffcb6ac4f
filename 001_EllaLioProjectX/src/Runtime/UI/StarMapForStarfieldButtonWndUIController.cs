/*
 * Builds and drives a star map toolbar for the starfield view, plus two pop-up windows: a
 * solar-system detail panel and a target picker. OnBindFiledsCompleted creates a shared button
 * group prefab and both window prefabs, attaches them under the bound roots, and routes every
 * button click to a private handler. Each handler only raises a matching public event, so an
 * outside owner decides what a click does. Detail panel events carry the solar system info last
 * set by ShowSSDetailInfoWnd. The Show and Hide methods return UIProcess objects for the caller to
 * run, and Clear drops all subscribers and clears the child controllers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns the starfield button bar and its two child windows, and turns their clicks into events
    /// that outside code subscribes to.
    /// </summary>
    public class StarMapForStarfieldButtonWndUIController : UIControllerBase
    {
        /// <summary>
        /// Parent for the detail and target-select windows created at bind time.
        /// </summary>
        [AutoBind("./WndRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_wndRootTrans;
        /// <summary>
        /// Parent for the shared button group instance, which is set to "Starfield" mode.
        /// </summary>
        [AutoBind("./ButtonGroupRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_buttonGroupTrans;

        /// <summary>
        /// Stays null until OnBindFiledsCompleted runs, so Show, Hide and Clear must not be called
        /// before binding completes.
        /// </summary>
        public StarMapOrientedTargetSelectWndUIController m_orientedTargetSelectWndUICtrl;
        public StarMapSSDetailInfoWndUIController m_SSDetailInfoWndCtrl;
        public StarMapCommonButtonGroupUIController m_commonButtonGroupCtrl;

        /// <summary>
        /// Runs after the AutoBind fields are filled, so m_buttonGroupTrans and m_wndRootTrans are
        /// usable here. It builds three prefab instances in the same way: instantiate, create
        /// controllers, set the active state, reparent, then fetch the controller and attach
        /// listeners.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Base binding runs first, so base-class state is ready before child windows are built
            // on top of it.
            base.OnBindFiledsCompleted();

            GameObject asset = GetAssetInContainer<GameObject>("ButtonGroupPrefab");
            GameObject go = GameObject.Instantiate<GameObject>(asset);
            // Runs before GetComponent below, so the controllers on the new instance exist by the
            // time one is fetched and given listeners.
            PrefabControllerCreater.CreateAllControllers(go);
            go.SetActive(true);
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // new parent. Passing true would keep its world position from the scene root.
            go.transform.SetParent(m_buttonGroupTrans, false);

            m_commonButtonGroupCtrl = go.GetComponent<StarMapCommonButtonGroupUIController>();
            // Sets the button group to its starfield layout. The listeners below are matched to
            // buttons by field-name strings, so renaming a button field in the group prefab breaks
            // the link without a compile error.
            m_commonButtonGroupCtrl.SetButtonGroupMode("Starfield");
            m_commonButtonGroupCtrl.SetButtonClickListener("m_homeButton", OnHomeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_backToPreviousStarMapButton", OnBackToPreviousStarMapButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_orientationButton", OnOrientationButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_pveScanProbeButton", OnPVEScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_pvpScanProbeButton", OnPVPScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_manualSignalScanProbeButton", OnManualScanProbeButtonClick);
            m_commonButtonGroupCtrl.SetButtonClickListener("m_guildSentrySignalProbeButton", OnGuildSentrySignalProbeButtonClick);

            // Both windows start inactive under m_wndRootTrans and only appear through the
            // UIProcess objects returned by the Show methods.
            GameObject SSDetailInfoWndObj = GetAssetInContainer<GameObject>("SSDetailInfoWnd");
            GameObject goSSDetailInfoWnd = GameObject.Instantiate<GameObject>(SSDetailInfoWndObj);
            PrefabControllerCreater.CreateAllControllers(goSSDetailInfoWnd);
            goSSDetailInfoWnd.SetActive(false);
            goSSDetailInfoWnd.transform.SetParent(m_wndRootTrans, false);
            m_SSDetailInfoWndCtrl = goSSDetailInfoWnd.GetComponent<StarMapSSDetailInfoWndUIController>();
            // Entering, jumping and sending to chat all forward the solar system the panel
            // currently holds, not one captured at this point.
            m_SSDetailInfoWndCtrl.SetButtonClickListener("m_watchStarMapButton", OnSSDetailInfoWnd_EnterStarMapForSSButtonClick);
            m_SSDetailInfoWndCtrl.SetButtonClickListener("m_jumpButton", OnSSDetailInfoWnd_JumpButtonClick);
            m_SSDetailInfoWndCtrl.SetButtonClickListener("m_backgroundButton", OnSSDetailInfoWnd_BackgroundClick);
            m_SSDetailInfoWndCtrl.SetButtonClickListener("m_sendChatLinkMsgButton", OnSSDetailInfoWnd_SendToChatButtonClick);

            GameObject OrientedTargetSelectWndObj = GetAssetInContainer<GameObject>("OrientedTargetSelectWnd");
            GameObject goOrientedTargetSelectWnd = GameObject.Instantiate<GameObject>(OrientedTargetSelectWndObj);
            PrefabControllerCreater.CreateAllControllers(goOrientedTargetSelectWnd);
            goOrientedTargetSelectWnd.SetActive(false);
            goOrientedTargetSelectWnd.transform.SetParent(m_wndRootTrans, false);
            m_orientedTargetSelectWndUICtrl = goOrientedTargetSelectWnd.GetComponent<StarMapOrientedTargetSelectWndUIController>();
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_commanderButton", OnOrientedTargetSelectWnd_CommanderButtonClick);
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_motherShipButton", OnOrientedTargetSelectWnd_MotherShipButtonClick);
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_guildBaseButton", OnOrientedTargetSelectWnd_GuildBaseButtonClick);
            m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_cancelButton", OnOrientedTargetSelectWnd_BackgroudButtonClick);

            // Adjusts the horizontal margins of this controller's own RectTransform once, after
            // all children are in place.
            GraphicSettingHelper.MarginAdjustHorizontal(transform as RectTransform);
        }

        /// <summary>
        /// Each handler below checks for null before invoking, because an event with no subscribers
        /// is null and invoking it would throw a NullReferenceException.
        /// </summary>
        private void OnBackToPreviousUIButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBackToPreviousUIButtonClick != null)
            {
                EventOnBackToPreviousUIButtonClick();
            }
        }

        private void OnHomeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnHomeButtonClick != null)
            {
                EventOnHomeButtonClick();
            }

            return;
        }

        private void OnSSDetailInfoWnd_JumpButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSDetailInfoWnd_JumpButtonClick != null)
            {
                // GetSolarSystemInfo returns whatever SetSolarSystemInfo last stored in
                // ShowSSDetailInfoWnd, so subscribers get the system currently on display.
                EventOnSSDetailInfoWnd_JumpButtonClick(m_SSDetailInfoWndCtrl.GetSolarSystemInfo());
            }
        }

        private void OnSSDetailInfoWnd_EnterStarMapForSSButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick != null)
            {
                EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick(m_SSDetailInfoWndCtrl.GetSolarSystemInfo());
            }
        }

        private void OnSSDetailInfoWnd_BackgroundClick(UIControllerBase ctrl)
        {
            if (EventOnSSDetailInfoWnd_BackgroundClick != null)
            {
                EventOnSSDetailInfoWnd_BackgroundClick();
            }
        }

        private void OnSSDetailInfoWnd_SendToChatButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSDetailInfoWnd_SendToChatButtonClick != null)
            {
                EventOnSSDetailInfoWnd_SendToChatButtonClick(m_SSDetailInfoWndCtrl.GetSolarSystemInfo());
            }
        }

        private void OnOrientedTargetSelectWnd_CommanderButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_CommanderButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_CommanderButtonClick();
            }
        }

        private void OnOrientedTargetSelectWnd_MotherShipButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_MotherShipButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_MotherShipButtonClick();
            }
        }

        private void OnOrientedTargetSelectWnd_GuildBaseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_GuildBaseButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_GuildBaseButtonClick();
            }
        }

        /// <summary>
        /// Wired to the target picker's cancel button, but it raises the BackgroundButtonClick
        /// event, so subscribers see cancel and background as the same action.
        /// </summary>
        private void OnOrientedTargetSelectWnd_BackgroudButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientedTargetSelectWnd_BackgroundButtonClick != null)
            {
                EventOnOrientedTargetSelectWnd_BackgroundButtonClick();
            }
        }

        private void OnSetUpButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSetUpButtonClick != null)
            {
                EventOnSetUpButtonClick();
            }
        }

        private void OnBackToPreviousStarMapButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBackToPreviousStarMapButtonClick != null)
            {
                EventOnBackToPreviousStarMapButtonClick();
            }
        }

        private void OnOrientationButtonClick(UIControllerBase ctrl)
        {
            if (EventOnOrientationButtonClick != null)
            {
                EventOnOrientationButtonClick();
            }
        }

        private void OnPVEScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVEScanProbeButtonClick != null)
            {
                EventOnPVEScanProbeButtonClick();
            }
        }

        private void OnPVPScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPVPScanProbeButtonClick != null)
            {
                EventOnPVPScanProbeButtonClick();
            }
        }

        private void OnManualScanProbeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnManualScanProbeButtonClick != null)
            {
                EventOnManualScanProbeButtonClick();
            }
        }

        private void OnGuildSentrySignalProbeButtonClick(UIControllerBase ctrl)
        {
            // The event name keeps its own spelling, "Singal", which differs from this handler's
            // name. Subscribers must use the event's name.
            if (EventOnGuildSentrySingalProbeButtonClick != null)
            {
                EventOnGuildSentrySingalProbeButtonClick();
            }
        }

        /// <summary>
        /// Toolbar events with no arguments. Subscribers attach after binding and are all removed
        /// by Clear.
        /// </summary>
        public event Action EventOnSetUpButtonClick;
        public event Action EventOnBackToPreviousStarMapButtonClick;
        public event Action EventOnOrientationButtonClick;
        public event Action EventOnBackToPreviousUIButtonClick;
        public event Action EventOnHomeButtonClick;
        public event Action EventOnPVEScanProbeButtonClick;
        public event Action EventOnPVPScanProbeButtonClick;
        public event Action EventOnManualScanProbeButtonClick;
        public event Action EventOnGuildSentrySingalProbeButtonClick;

        /// <summary>
        /// Detail panel events that pass the GDBSolarSystemInfo the panel is showing when its
        /// button is pressed.
        /// </summary>
        public event Action<GDBSolarSystemInfo> EventOnSSDetailInfoWnd_JumpButtonClick;
        public event Action<GDBSolarSystemInfo> EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick;
        public event Action<GDBSolarSystemInfo> EventOnSSDetailInfoWnd_SendToChatButtonClick;

        /// <summary>
        /// Target picker events with no arguments. The picker tells the owner only which target
        /// kind was chosen.
        /// </summary>
        public event Action EventOnOrientedTargetSelectWnd_CommanderButtonClick;
        public event Action EventOnOrientedTargetSelectWnd_MotherShipButtonClick;
        public event Action EventOnOrientedTargetSelectWnd_GuildBaseButtonClick;
        public event Action EventOnOrientedTargetSelectWnd_BackgroundButtonClick;
        public event Action EventOnSSDetailInfoWnd_BackgroundClick;

        
        /// <summary>
        /// Fills every field of the detail panel before the returned process shows it, so the panel
        /// never appears with stale data. The caller must run the returned UIProcess, because this
        /// method itself only fills and positions the panel.
        /// </summary>
        public UIProcess ShowSSDetailInfoWnd(GDBStarfieldsInfo starfieldInfo, GDBStargroupInfo stargroupInfo, GDBSolarSystemInfo solarSystemInfo)
        {
            // The player context is cast to ProjectXPlayerContext, which supplies the current
            // solar system and the GDB helper for the distance lookup.
            ProjectXPlayerContext pxContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            m_SSDetailInfoWndCtrl.SetSolarSystemInfo(solarSystemInfo);
            m_SSDetailInfoWndCtrl.SetBelowStarfieldName(StarMapUIHelper.GetStarfieldName(starfieldInfo));
            m_SSDetailInfoWndCtrl.SetBelowStargroupName(StarMapUIHelper.GetStargroupName(stargroupInfo));
            // The distance is a jump count computed from the player's current solar system id to
            // the target id. When both ids match, it is the helper's distance from a system to
            // itself.
            m_SSDetailInfoWndCtrl.SetDistanceInfo(pxContext.GDBHelper.CalcSolarSystemJumpDistance(pxContext.CurrSolarSystemId, solarSystemInfo.Id));
            m_SSDetailInfoWndCtrl.SetSecurityLevelInfo(solarSystemInfo.EditorChannelInfo.SecurityLevel);
            
            // Converts the float signal difficulty from the system's editor channel info to an
            // int, passing 20 to NormalizeFloat2IntSpace. The result is used as the key for the
            // quest level config lookup below.
            int difficult = EllaLio.ToolUtil.Utility.Math.NormalizeFloat2IntSpace(solarSystemInfo.EditorChannelInfo.SignalDifficult, 20);

            var result = ConfigDataLoader.GetConfigDataQuestLevelInfo(difficult);
            // Only the Level field of the config entry found for the difficulty key is shown.
            m_SSDetailInfoWndCtrl.SetSignalLevel(result.Level);

            string faction = StarMapUIHelper.GetSolarSystemOccupyOwnerName(solarSystemInfo.Id);
            m_SSDetailInfoWndCtrl.SetSolarSystemFaction(faction);

            m_SSDetailInfoWndCtrl.SetSolarSystemName(StarMapUIHelper.GetSolarSystemName(solarSystemInfo));

            // Centres the panel under m_wndRootTrans each time, so its previous position does not
            // carry over between showings.
            m_SSDetailInfoWndCtrl.transform.localPosition = Vector3.zero;

            // The arguments match those in HideSSDetailInfoWnd except the first, which is true
            // here to show the panel and false there to hide it.
            return m_SSDetailInfoWndCtrl.CreateSSDetailWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        public UIProcess HideSSDetailInfoWnd()
        {
            // Hiding does not reset the panel's solar system info, so a click that arrives late
            // still forwards the last system shown.
            return m_SSDetailInfoWndCtrl.CreateSSDetailWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        /// <summary>
        /// Centres the picker, then enables the guild base button only when the player belongs to a
        /// guild, before returning the show process.
        /// </summary>
        public UIProcess ShowOrientedTargetSelectWnd()
        {
            m_orientedTargetSelectWndUICtrl.transform.localPosition = Vector3.zero;
            var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            Common.Client.LogicBlockGuildClient guildClient = playerCtx.GetLBGuild();
            var llSelfGuild = guildClient.GetSelfGuild();
            // GetSelfGuild returning null means the player has no guild, so the guild base target
            // is disabled for this showing.
            m_orientedTargetSelectWndUICtrl.EnableGuildBaseButton(llSelfGuild != null);          
            return m_orientedTargetSelectWndUICtrl.CreateOrientedTargetSelectWndUIProcess(true, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        public UIProcess HideOrientedTargetSelectWnd()
        {
            return m_orientedTargetSelectWndUICtrl.CreateOrientedTargetSelectWndUIProcess(false, false, true, UIProcess.ProcessExecMode.Parallel);
        }

        /// <summary>
        /// Drops every subscriber so no handler keeps outside objects alive or fires after
        /// teardown. It then clears the child controllers, and calls the base Clear last, after
        /// this class's own state is released.
        /// </summary>
        public override void Clear()
        {
            EventOnSetUpButtonClick = null;
            EventOnBackToPreviousUIButtonClick = null;
            EventOnBackToPreviousStarMapButtonClick = null;
            EventOnOrientationButtonClick = null;
            EventOnHomeButtonClick = null;
            EventOnPVEScanProbeButtonClick = null;
            EventOnPVPScanProbeButtonClick = null;
            EventOnManualScanProbeButtonClick = null;
            EventOnGuildSentrySingalProbeButtonClick = null;

            EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick = null;
            EventOnSSDetailInfoWnd_JumpButtonClick = null;
            EventOnSSDetailInfoWnd_SendToChatButtonClick = null;

            EventOnOrientedTargetSelectWnd_CommanderButtonClick = null;
            EventOnOrientedTargetSelectWnd_MotherShipButtonClick = null;
            EventOnOrientedTargetSelectWnd_GuildBaseButtonClick = null;
            EventOnOrientedTargetSelectWnd_BackgroundButtonClick = null;

            EventOnSSDetailInfoWnd_BackgroundClick = null;

            // Assumes binding has run, because these three controller fields are only set in
            // OnBindFiledsCompleted.
            m_SSDetailInfoWndCtrl.Clear();
            m_orientedTargetSelectWndUICtrl.Clear();

            m_commonButtonGroupCtrl.Clear();

            base.Clear();
        }
    }
}

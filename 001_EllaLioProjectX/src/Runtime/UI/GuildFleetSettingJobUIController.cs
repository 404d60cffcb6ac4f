/*
 * Shows the three fleet job slots (commander, navigator, fire controller) and tells listeners when
 * a slot's job should be set or cleared. Once binding completes, OnBindFiledsCompleted builds one
 * item controller per slot from a single prefab and subscribes to each item's click event.
 * UpdateSettingJobInfo then fills each slot with member data and works out which position buttons
 * the viewing player may use. OnSetToFleetPosition passes item clicks on through
 * EventOnSetInternalJob. The two Create*UIProcess methods return show and hide transitions, for
 * the whole panel and for the detail panel, for the caller to run.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFleetSettingJobUIController : UIControllerBase
    {
        private const string AssetPath = "JobItemUIPrefab";
        /// <summary>
        /// These three stay null until OnBindFiledsCompleted runs, so calling UpdateSettingJobInfo
        /// before binding completes throws a NullReferenceException.
        /// </summary>
        private GuildFleetJobSetItemUIController m_fireControllerItemCtrl = null;
        private GuildFleetJobSetItemUIController m_navigatorItemCtrl = null;
        private GuildFleetJobSetItemUIController m_commanderItemCtrl = null;
        #region Auto bind Properties

        [AutoBind("./ContentGroup/Commander", AutoBindAttribute.InitState.NotInit)]
        public RectTransform CommanderRectTransform;

        [AutoBind("./ContentGroup/Navigator", AutoBindAttribute.InitState.NotInit)]
        public RectTransform NavigatorRectTransform;
 
        [AutoBind("./ContentGroup/FireController", AutoBindAttribute.InitState.NotInit)]
        public RectTransform FireControllerRectTransform;

        [AutoBind("./DetailInfoPanel/BackGroundButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx GuildFleetPozitionDescBackGroundButton;

        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController DetailInfoPanelCommonUIStateController;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CloseSetPositionPanelButton;
        
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx SetPositionPanelBackGoundButton;

        [AutoBind("./BGImages/ParticularButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ParticularButton;

        #endregion

        #region Auto Generate By Tools

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController GuildFleetSettingJobUIPrefabCommonUIStateController;

        #endregion
        /// <summary>
        /// Only builds the process. Nothing plays until the caller runs it. It moves the root state
        /// controller to "Show" or "Close".
        /// </summary>
        public UIProcess CreateFleetSettingJobUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            UIPlayingEffectInfo uiPlayingEffectInfo = new UIPlayingEffectInfo(
                    GuildFleetSettingJobUIPrefabCommonUIStateController,
                    isShow ? "Show" : "Close",
                    immediateComplete,
                    allowToRefreshSameState);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                uiPlayingEffectInfo);
        }

        /// <summary>
        /// Same pattern as the panel process, but it drives the detail info panel with its own
        /// "PanelOpen"/"PanelClose" state names.
        /// </summary>
        public UIProcess CreateFleetJobDescUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            UIPlayingEffectInfo uiPlayingEffectInfo = new UIPlayingEffectInfo(
                    DetailInfoPanelCommonUIStateController,
                    isShow ? "PanelOpen" : "PanelClose",
                    immediateComplete,
                    allowToRefreshSameState);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                uiPlayingEffectInfo);
        }

        public void UpdateSettingJobInfo(
            GuildFleetDetailsUITask.GuildFleetMemberDetailInfo commander,
            GuildFleetDetailsUITask.GuildFleetMemberDetailInfo navigator,
            GuildFleetDetailsUITask.GuildFleetMemberDetailInfo fireController,
            bool isFleetManager,
            GuildFleetDetailsUITask.GuildFleetMemberDetailInfo selfInfo,
            GuildFleetDetailsUITask.GuildFleetMemberDetailInfo selectedInfo,
            Dictionary<string, UnityEngine.Object> resDic)
        { 
            // Only a fleet manager may change the commander slot. A member who holds the commander
            // position may also change the navigator and fire controller slots.
            var isInternalManager = isFleetManager || (selfInfo != null && 
                selfInfo.BasicInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander));
            // If selfInfo or selectedInfo is null, the id falls back to string.Empty instead of
            // null, so the comparisons below never dereference a missing member.
            var selfId = selfInfo == null ? string.Empty : selfInfo.m_gameUserId;
            var selectedId = selectedInfo == null ? string.Empty : selectedInfo.m_gameUserId;
             
            this.m_commanderItemCtrl.UpdateGuildFleetJobSetItemUI(commander, resDic);
            this.m_fireControllerItemCtrl.UpdateGuildFleetJobSetItemUI(fireController, resDic);
            this.m_navigatorItemCtrl.UpdateGuildFleetJobSetItemUI(navigator, resDic);
             
            // Each slot gets three flags. The first is true when the slot is filled and the viewer
            // manages it or holds it. The second is true when the slot is filled, the viewer
            // manages it, and its holder is not the selected member. The third is true when the
            // slot is empty and the viewer manages it. Example: a manager viewing a filled
            // commander slot whose holder is the selected member gets (true, false, false).
            this.m_commanderItemCtrl.UpdateSetPositionButtons(
                commander != null && (isFleetManager || selfId == commander.m_gameUserId),
                commander != null && isFleetManager && (commander.m_gameUserId != selectedId),
                commander == null && isFleetManager
                );

            // The navigator and fire controller slots use isInternalManager instead of
            // isFleetManager, so a commander who is not the fleet manager still gets manager
            // rights here.
            this.m_navigatorItemCtrl.UpdateSetPositionButtons(
                navigator != null && (isInternalManager || selfId == navigator.m_gameUserId),
                navigator != null && isInternalManager && (navigator.m_gameUserId != selectedId),
                navigator == null && isInternalManager
                );

            this.m_fireControllerItemCtrl.UpdateSetPositionButtons(
                fireController != null && (isInternalManager || selfId == fireController.m_gameUserId),
                fireController != null && isInternalManager && (fireController.m_gameUserId != selectedId),
                fireController == null && isInternalManager
                );
        }
         
        /// <summary>
        /// AutoInitLocalizedString is set before the base call. The three items are then built,
        /// parented and subscribed in order, so the item fields are ready for UpdateSettingJobInfo.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var assetPrefab = (GameObject)GetAssetInContainer(AssetPath);
            var navigatorObj = GameObject.Instantiate(assetPrefab);
            // Only the first instance goes through PrefabControllerCreater. The other two are
            // cloned from this instance, not from the raw prefab, so they carry its created
            // controllers with them.
            PrefabControllerCreater.CreateAllControllers(navigatorObj);
            // Passing false keeps the item's local layout instead of its world position when it
            // moves under the slot container.
            navigatorObj.transform.SetParent(NavigatorRectTransform, false);
            m_navigatorItemCtrl = navigatorObj.GetComponent<GuildFleetJobSetItemUIController>();
            m_navigatorItemCtrl.Init(FleetPosition.FleetPosition_Navigator);
            m_navigatorItemCtrl.EventOnFleetJobSetItemClick += this.OnSetToFleetPosition;

            // The clone also copies the navigator's Init state. The Init call below overwrites it
            // with the fire controller position before the handler is attached.
            var fireControllerObj = GameObject.Instantiate(navigatorObj);
            fireControllerObj.transform.SetParent(FireControllerRectTransform, false);
            m_fireControllerItemCtrl = fireControllerObj.GetComponent<GuildFleetJobSetItemUIController>();
            m_fireControllerItemCtrl.Init(FleetPosition.FleetPosition_FireController);
            m_fireControllerItemCtrl.EventOnFleetJobSetItemClick += this.OnSetToFleetPosition;

            var commanderObj = GameObject.Instantiate(navigatorObj);
            commanderObj.transform.SetParent(CommanderRectTransform, false);
            m_commanderItemCtrl = commanderObj.GetComponent<GuildFleetJobSetItemUIController>();
            m_commanderItemCtrl.Init(FleetPosition.FleetPosition_Commander);
            m_commanderItemCtrl.EventOnFleetJobSetItemClick += this.OnSetToFleetPosition;

            // Snaps the panel to its "Close" state right away, so it starts hidden until a show
            // process runs.
            this.GuildFleetSettingJobUIPrefabCommonUIStateController.SetToUIStateExtra("Close", true, true);
        }

        /// <summary>
        /// All three items share this handler, and each passes its own position. If nobody has
        /// subscribed to EventOnSetInternalJob, the click is ignored.
        /// </summary>
        private void OnSetToFleetPosition(FleetPosition position, bool set)
        {
            if (EventOnSetInternalJob != null)
                EventOnSetInternalJob(position, set);
        }

        public event Action<FleetPosition, bool> EventOnSetInternalJob;
    }
}

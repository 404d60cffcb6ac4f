/*
 * Drives the in-space notice overlay: normal and urgent notices, ship move state, the wing ship
 * panel, quest info and the quest-finish box, the scene progress bar, the scrolling announcement,
 * the PvP kill effect and the wormhole debuff full-screen effect. OnBindFiledsCompleted creates
 * the child controllers from prefabs or bound subtrees, so most other methods need it to have run
 * first. The normal notice and the quest info panel are shown one at a time: m_isQuestMsgShowing
 * records that a quest message is active, so hiding the notice or its timer running out brings the
 * quest info back. The announcement plays through a tween and raises EventOnAnnoucementPlayEnd
 * when it ends, and IsNeedGetNextAnnouncement cuts off the part already shown so the remainder can
 * be replayed.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using System.Collections;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class SolarSystemNoticeUIController : UIControllerBase
    {
        /// <summary>
        /// Duration from the last SetAnnouncementTextInfo(msg, time) call, reused by the
        /// parameterless overload to replay at the same speed.
        /// </summary>
        private float m_currTime;
        /// <summary>
        /// Raised from AnnoucementEnd when the announcement's "Show" state finishes; subscribers
        /// decide whether to replay or fetch the next announcement.
        /// </summary>
        public event Action EventOnAnnoucementPlayEnd;

        public override void Clear()
        {
            base.Clear();
            // Drops the resource dictionary stored by ShowQuestCompleteEffect so the controller no
            // longer references those objects after clearing.
            m_resDict = null;
            m_rewardList = null;
        }

        private void OnDisable()
        {
            Debug.Log("SolarSystemNoticeUIController -- OnDisable");
        }

        /// <summary>
        /// Runs after the AutoBind fields are filled. The buff container and quest info are
        /// instantiated from prefab assets, while the other child controllers are built on subtrees
        /// already in this hierarchy; each GetComponent lookup comes after CreateAllControllers on
        /// that object.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GameObject buffNoticeContainerUIPrefab = GetAssetInContainer<GameObject>("BuffNoticContainerUIPrefab");
            GameObject buffNoticeContainerUIGo = UnityEngine.Object.Instantiate(buffNoticeContainerUIPrefab);
            buffNoticeContainerUIGo.transform.SetParent(m_buffNoticeRoot, false);
            PrefabControllerCreater.CreateAllControllers(buffNoticeContainerUIGo);
            m_buffNoticeContainerUICtrl = buffNoticeContainerUIGo.GetComponent<SolarSystemBuffNoticeContainerUIController>();

            GameObject questInfoUIPrefab = GetAssetInContainer<GameObject>("QuestInfoUIPrefab");
            GameObject questInfoUIGo = UnityEngine.Object.Instantiate(questInfoUIPrefab);
            questInfoUIGo.transform.SetParent(QuestInfoDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(questInfoUIGo);
            m_questInfoUICtrl = questInfoUIGo.GetComponent<CommonQuestInfoUIController>();
            questInfoUIGo.GetComponent<UIAnimationEventHandler>().EventOnAnimationFinished += new Action(OnQuestCompleteAnimFinished);
            // Quest info starts inactive; it is switched back on by HideNoramlNoticeText or
            // DelayHide while m_isQuestMsgShowing is true.
            questInfoUIGo.SetActive(false);

            PrefabControllerCreater.CreateAllControllers(m_questFinishNoticeRoot);
            m_questFinishMsgBoxUICtrl = m_questFinishNoticeRoot.GetComponent<SolarSystemQuestFinishMsgBoxUIController>();

            PrefabControllerCreater.CreateAllControllers(SceneProcessBarRoot);
            m_sceneProcessUICtrl = SceneProcessBarRoot.GetComponent<SolarSystemSceneProcessUIController>();

            PrefabControllerCreater.CreateAllControllers(NavigationPanel);
            CurrentSolarSystemNavigationUICtrl = NavigationPanel.GetComponent<SolarSystemNavigationUIController>();

            // Labels are filled once here; the cleared announcement text makes the first
            // IsNeedGetNextAnnouncement call return true.
            SetWingShipStateText();
            AnnouncementText.text = null;
        }
        /// <summary>
        /// Normal notice and scene progress are hidden immediately. The returned process joins the
        /// quest-finish box close with HideQuestMsg's process, so a caller can wait on both
        /// animations through one object.
        /// </summary>
        public CommonUIStateEffectProcess HideAll()
        {
            HideShipMoveCmdState();
            HideNoramlNoticeText(true);
            HideUrgetnNoticeText();
            HidePvpKillNotice();
            HideSceneProcessUI(true);
            HideWingShipPanel();
            CommonUIStateEffectProcess uIStateEffectProcess = HideQuestFinishMsgBox(true);
            uIStateEffectProcess.AddChild(HideQuestMsg());
            return uIStateEffectProcess;
        }

        /// <summary>
        /// An empty stateMsg hides the state row and an empty targetName hides the target row; the
        /// texts are still assigned either way. Unless hideTween is set, the scale tween restarts
        /// from the beginning, so repeating the same message pops it in again.
        /// </summary>
        public void ShowShipMoveCmdState(string stateMsg, string targetName = "", bool hideTween = false)
        {
            UnityUtil.SetGameObjectActive(ShipMoveStateRoot, !string.IsNullOrEmpty(stateMsg));
            if (!hideTween)
            {
                ShipMoveStateTextTween.ResetToBeginning();
                ShipMoveStateTextTween.Play();
            }
            ShipMoveStateText.text = stateMsg;
            UnityUtil.SetGameObjectActive(TargetNameRoot, !string.IsNullOrEmpty(targetName));
            TargetNameText.text = targetName;
        }

        public void HideShipMoveCmdState()
        {
            UnityUtil.SetGameObjectActive(ShipMoveStateRoot, false);
            UnityUtil.SetGameObjectActive(TargetNameRoot, false);
        }

        /// <summary>
        /// wingShipState names the UI state WingShipTextCtrl switches to; the icon sprite is
        /// replaced only when needResetShipIcon is true, otherwise the previous icon stays.
        /// </summary>
        public void ShowWingShipState(string wingShipState, bool needResetShipIcon, Sprite shipIcon)
        {
            ShowWingShipPanel();
            WingShipTextCtrl.SetToUIStateExtra(wingShipState, false, true, null);
            if (needResetShipIcon)
            {
                WingShipIconImage.sprite = shipIcon;
            }
        }

        /// <summary>
        /// Re-shows the notice with its current text and leaves any pending hide timer running.
        /// </summary>
        public void ShowNormalNoticeText()
        {
            NormalNoticeCtrl.gameObject.SetActive(true);
            NormalNoticeCtrl.SetToUIStateExtra("Show", false, true, null);
            if (m_isQuestMsgShowing)
            {
                m_questInfoUICtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A durationTime of zero or less (default -1) keeps the notice up until it is hidden
        /// explicitly. Any earlier hide timer is stopped first, so an old timer cannot close a
        /// newer message: show with 3 s, then at 2 s show again with 5 s, and the notice hides at 7
        /// s, not at 3 s.
        /// </summary>
        public void ShowNormalNoticeText(string msg, float durationTime = -1.0f)
        {
            NormalNoticeCtrl.gameObject.SetActive(true);
            NormalNoticeCtrl.SetToUIStateExtra("Show", false, true, null);
            NormalNoticText.text = msg;
            if (m_isQuestMsgShowing)
            {
                m_questInfoUICtrl.gameObject.SetActive(false);
            }
            if (m_normalNoticeDelayHideCoroutine != null)
            {
                StopCoroutine(m_normalNoticeDelayHideCoroutine);
            }
            if (durationTime > 0.0f)
            {
                m_normalNoticeDelayHideCoroutine = StartCoroutine(DelayHide(NormalNoticeCtrl.gameObject, durationTime));
            }
        }

        public bool IsQuestMsgShowing()
        {
            return m_isQuestMsgShowing;
        }

        /// <summary>
        /// The quest info is reactivated only if a quest message is still flagged, and its
        /// animation is stopped so it reappears without replaying.
        /// </summary>
        public void HideNoramlNoticeText(bool immediately = false)
        {
            NormalNoticeCtrl.SetToUIStateExtra("Close", immediately, false, null);

            if (m_isQuestMsgShowing)
            {
                m_questInfoUICtrl.gameObject.SetActive(true);
                m_questInfoUICtrl.StopAnimationPlaying();
            }
        }
        /// <summary>
        /// Disabling also hides the quest info; enabling does not bring it back, which is left to
        /// the notice-hide paths.
        /// </summary>
        public void EnableNormalNoticePanel(bool isEnable)
        {
            NormalNoticeRoot.SetActive(isEnable);
            if(!isEnable)
            {
                m_questInfoUICtrl.gameObject.SetActive(isEnable);
            }
        }

        /// <summary>
        /// The urgent notice has two objects, the second under CanvasVolatile holding the text;
        /// both are shown, and with a positive duration both timers are restarted together so they
        /// hide at the same moment.
        /// </summary>
        public void ShowUrgentNoticeText(string msg, float durationTime = -1.0f)
        {
            UrgentNoticeObj.SetActive(true);
            UrgentNoticeObjVolatile.SetActive(true);
            UrgentNoticeText.text = msg;
            if (durationTime > 0.0f)
            {
                if (m_urgentNoticeDelayHideCoroutine != null)
                {
                    StopCoroutine(m_urgentNoticeDelayHideCoroutine);
                }
                if (m_urgentNoticeVolatileDelayHideCoroutine != null)
                {
                    StopCoroutine(m_urgentNoticeVolatileDelayHideCoroutine);
                }
                m_urgentNoticeDelayHideCoroutine = StartCoroutine(DelayHide(UrgentNoticeObj.gameObject, durationTime));
                m_urgentNoticeVolatileDelayHideCoroutine = StartCoroutine(DelayHide(UrgentNoticeObjVolatile.gameObject, durationTime));

            }
        }

        public void HideUrgetnNoticeText()
        {
            UrgentNoticeObj.SetActive(false);
            UrgentNoticeObjVolatile.SetActive(false);
        }

        /// <summary>
        /// Wraps a "Close" effect on the message box's main state controller in a parallel process
        /// and returns it; immediateHide is passed through to that effect.
        /// </summary>
        public CommonUIStateEffectProcess HideQuestFinishMsgBox(bool immediateHide = false)
        {
            UIPlayingEffectInfo uiEffect = new UIPlayingEffectInfo(
                   m_questFinishMsgBoxUICtrl.m_mainStateController, "Close", immediateHide, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                 UIProcess.ProcessExecMode.Parallel, uiEffect);
        }

        /// <summary>
        /// The normal notice and quest info are deactivated so the box shows alone;
        /// m_isQuestMsgShowing is not changed, so a later HideNoramlNoticeText will bring the quest
        /// info back.
        /// </summary>
        public CommonUIStateEffectProcess ShowQuestFinishMsgBox(bool isShow, string msg, bool immediateShow = false, bool withBack = true)
        {
            NormalNoticeCtrl.gameObject.SetActive(false);
            m_questInfoUICtrl.gameObject.SetActive(false);
            return m_questFinishMsgBoxUICtrl.ShowQuestFinishMsgBox(isShow, msg, immediateShow, withBack);
        }

        /// <summary>
        /// Same hiding as ShowQuestFinishMsgBox before delegating to the message box controller's
        /// own variant.
        /// </summary>
        public CommonUIStateEffectProcess ShowGotoNextScienceExploreQuestMsgBox(bool isShow, bool immediateShow = false)
        {
            NormalNoticeCtrl.gameObject.SetActive(false);
            m_questInfoUICtrl.gameObject.SetActive(false);
            return m_questFinishMsgBoxUICtrl.ShowGotoNextScienceExploreQuestMsgBox(isShow, immediateShow);
        }

        /// <summary>
        /// Sets the flag after passing the texts on, and returns an immediate close of the
        /// quest-finish box so the two are not shown together.
        /// </summary>
        public CommonUIStateEffectProcess ShowQuestMsg(string nameStr, string detailStr, bool forcePlay= false)
        {
            m_questInfoUICtrl.ShowQuestInfo(nameStr, detailStr,forcePlay);
            m_isQuestMsgShowing = true;
            return HideQuestFinishMsgBox(true);
        }

        /// <summary>
        /// Clearing the flag first stops HideNoramlNoticeText and DelayHide from restoring the
        /// quest info; the returned process is the message box put in its hidden state with an
        /// empty message.
        /// </summary>
        public CommonUIStateEffectProcess HideQuestMsg()
        {
            m_isQuestMsgShowing = false;
            m_questInfoUICtrl.gameObject.SetActive(false);
            return m_questFinishMsgBoxUICtrl.ShowQuestFinishMsgBox(false, string.Empty, false, true);
        }

        /// <summary>
        /// The dictionary is kept until Clear releases it.
        /// </summary>
        public void ShowQuestCompleteEffect(bool isGuildAction, Dictionary<string, UnityEngine.Object> resDict)
        {
            Debug.Log("ShowQuestCompleteEffect --" + Time.realtimeSinceStartup);
            m_resDict = resDict;
            m_questInfoUICtrl.ShowQuestCompleteEffect(isGuildAction);
        }

        /// <summary>
        /// World position of the dummy, for placing NPC chat UI relative to this overlay.
        /// </summary>
        public Vector3 GetNPCChatDummyPos()
        {
            return this.NPCChatUIPrefabDummy.position;
        }

        /// <summary>
        /// Each label is filled in two steps: the config string table entry gives a key, and the
        /// key is resolved in the default string table. If the config loader is not a
        /// ClientConfigDataLoader the method returns early and all four labels keep their prefab
        /// text.
        /// </summary>
        private void SetWingShipStateText()
        {
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
            ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            if (configDataLoader == null)
                return;
            int stringTableId = 423;
            string key = configDataLoader.GetConfigDataStringTable(stringTableId).ValueStrKey;
            string noticeText = stringTableManager.GetStringInDefaultStringTable(key);
            this.WingShipLeaveStationText.text = noticeText;
            stringTableId = 424;
            key = configDataLoader.GetConfigDataStringTable(stringTableId).ValueStrKey;
            noticeText = stringTableManager.GetStringInDefaultStringTable(key);
            this.WingShipArrivedText.text = noticeText;
            stringTableId = 425;
            key = configDataLoader.GetConfigDataStringTable(stringTableId).ValueStrKey;
            noticeText = stringTableManager.GetStringInDefaultStringTable(key);
            this.WingShipDestroyText.text = noticeText;
            stringTableId = 426;
            key = configDataLoader.GetConfigDataStringTable(stringTableId).ValueStrKey;
            noticeText = stringTableManager.GetStringInDefaultStringTable(key);
            this.WingShipEvacuateText.text = noticeText;
        }

        private void OnQuestCompleteAnimFinished()
        {
        }

        /// <summary>
        /// Activating first and then replaying the tween means a repeated kill restarts the effect
        /// from the beginning.
        /// </summary>
        public void ShowPvpKillNotice()
        {
            m_pvpKillNoticeEffectPlayer.gameObject.SetActive(true);
            m_pvpKillNoticeEffectPlayer.RePlayTween();
        }

        public void HidePvpKillNotice()
        {
            m_pvpKillNoticeEffectPlayer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Deactivates the target after the wait; for the normal notice it also restores the quest
        /// info when a quest message is still flagged. Coroutines stop if this GameObject is
        /// deactivated, in which case the target stays visible.
        /// </summary>
        private IEnumerator DelayHide(GameObject target, float time)
        {
            yield return new WaitForSeconds(time);
            target.SetActive(false);
            if (target == NormalNoticeCtrl.gameObject && m_isQuestMsgShowing)
            {
                m_questInfoUICtrl.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The progress controller is activated before it receives the notification;
        /// UpdateSceneProcess does not activate it.
        /// </summary>
        public void ShowSceneProcess(InSpaceSceneProcessBarNtf ntf)
        {
            m_sceneProcessUICtrl.gameObject.SetActive(true);
            m_sceneProcessUICtrl.ShowSceneProcess(ntf);
        }

        public void UpdateSceneProcess(InSpaceSceneProcessBarUpdateNtf updateNtf)
        {
            m_sceneProcessUICtrl.UpdateSceneProcess(updateNtf);
        }

        public void HideSceneProcessUI(bool immediately)
        {
            m_sceneProcessUICtrl.ShowProcessUI(false, immediately);
        }

        /// <summary>
        /// The new-area panel is instantiated on first call and reused afterwards. The colour comes
        /// from the security-level brush of ctx.CurrSolarSystemId, while solarSystemId and the
        /// resource cache are passed on unchanged.
        /// </summary>
        public void ShowNewArriveSolarSystemInfo(int solarSystemId, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            if (m_newAreaInfoUICtrl == null)
            {
                GameObject newAreaArriveUIPrefab = GetAssetInContainer<GameObject>("NewAreaArriveInfoUIPrefab");
                GameObject newAreaArriveUIGo = UnityEngine.GameObject.Instantiate(newAreaArriveUIPrefab);
                newAreaArriveUIGo.transform.SetParent(NewAreaArriveDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(newAreaArriveUIGo);
                m_newAreaInfoUICtrl = newAreaArriveUIGo.GetComponent<CommonNewAreaInfoUIController>();
            }
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var CurrSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(
                ctx.CurrSolarSystemId);
            var color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(
                GEBrushType.GEBrushType_SecurityLevel, CurrSolarSystemInfo);
            m_newAreaInfoUICtrl.ShowNewArriveSolarSystemInfo(solarSystemId, color,dynamicResCacheDict);
        }

        public void HideAnnouncement()
        {
            AnnouncementGameObject.SetActive(false);
        }

        /// <summary>
        /// Splits a long announcement into screenfuls. Empty text returns true (fetch the next
        /// one); a negative visible count returns false and leaves the text as it is. When fewer
        /// characters are visible than the text holds, the text is cut to the unseen tail and false
        /// is returned so it can be replayed: 120 characters with 80 visible leaves the last 40; if
        /// all 40 then fit, the next call returns true.
        /// </summary>
        public bool IsNeedGetNextAnnouncement()
        {
            string announcement = AnnouncementText.text;
            if (string.IsNullOrEmpty(announcement))
                return true;

            int countVisible = AnnouncementText.cachedTextGenerator.characterCountVisible;
            if (countVisible < 0)
                return false;
            if(countVisible < announcement.Length)
            {
                AnnouncementText.text = announcement.Substring(countVisible);
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty msg hides the announcement and stores msg as the text, so
        /// IsNeedGetNextAnnouncement will report true. Otherwise time is written into the first
        /// tween of the first state description before "Show" plays, and is kept in m_currTime.
        /// </summary>
        public void SetAnnouncementTextInfo(string msg, float time)
        {
            if (string.IsNullOrEmpty(msg))
            {
                AnnouncementGameObject.SetActive(false);
                AnnouncementText.text = msg;
                return;
            }

            AnnouncementGameObject.SetActive(true);
            AnnouncementText.text = msg;
            AnnouncementTextCtrl.UIStateDescList[0].TweenAnimationList[0].duration = time;
            AnnouncementTextCtrl.SetToUIStateExtra("Show", false, true, AnnoucementEnd);
            m_currTime = time;
        }

        /// <summary>
        /// Replays the current text with the stored duration, suiting the tail left by
        /// IsNeedGetNextAnnouncement.
        /// </summary>
        public void SetAnnouncementTextInfo()
        {
            AnnouncementTextCtrl.UIStateDescList[0].TweenAnimationList[0].duration = m_currTime;
            AnnouncementTextCtrl.SetToUIStateExtra("Show", false, true, AnnoucementEnd);
        }

        /// <summary>
        /// The result flag is ignored; subscribers are notified whenever the callback runs.
        /// </summary>
        private void AnnoucementEnd(bool result)
        {
            if(EventOnAnnoucementPlayEnd!=null)
            {
                EventOnAnnoucementPlayEnd();
            }
        }

        public void HideWingShipPanel()
        {
            WingShipNoticePanel.SetActive(false);
        }

        public void ShowWingShipPanel()
        {
            // Activation happens only when the panel is inactive, so repeated calls do not toggle
            // it.
            if (!WingShipNoticePanel.activeSelf)
            {
                WingShipNoticePanel.SetActive(true);
            }
        }

        /// <summary>
        /// With no parameters msg is shown as-is, so braces in it are not read by string.Format;
        /// with parameters, "Lost {0}" and ["3"] give "Lost 3".
        /// </summary>
        public void ShowTipWindowExInfo(string msg, string[] paramList)
        {
            if (paramList == null || paramList.Length == 0)
            {
                TipWindowExUITask.ShowTipWindowEx(msg, TipWindowExUITask.PromptType.Normal);
            }
            else
            {
                TipWindowExUITask.ShowTipWindowEx(string.Format(msg, paramList), TipWindowExUITask.PromptType.Normal);
            }
        }

        /// <summary>
        /// Created on first call from the panel's PrefabResourceContainer and cached;
        /// GetCurrFullScreenEffectForWormholeDebuffWarning returns null until then.
        /// </summary>
        public WormholeDebuffWarningUIController GetOrCreateFullScreenEffectForWormholeDebuffWarning()
        {
            if (m_fullScreenEffectForWormholeDebuffWarning == null)
            {
                PrefabResourceContainer container = m_fullScreenEffectInfoPanel.GetComponent<PrefabResourceContainer>();
                GameObject go = container.GetAsset<GameObject>("ImmediatelyBackUIPrefab");
                GameObject instance = UnityEngine.Object.Instantiate(go);
                instance.transform.SetParent(m_fullScreenEffectInfoPanel.transform, false);
                PrefabControllerCreater.CreateAllControllers(instance);

                m_fullScreenEffectForWormholeDebuffWarning = instance.GetComponent<WormholeDebuffWarningUIController>();
            }

            return m_fullScreenEffectForWormholeDebuffWarning;
        }

        public WormholeDebuffWarningUIController GetCurrFullScreenEffectForWormholeDebuffWarning()
        {
            return m_fullScreenEffectForWormholeDebuffWarning;
        }

        #region const
        public const string WingShipUIStateStr_LeaveStation = "LeaveStation";
        public const string WingShipUIStateStr_Arrived = "Arrived";
        public const string WingShipUIStateStr_Destroy = "Destory";
        public const string WingShipUIStateStr_Evacuate = "Evacuate";
        #endregion

        /// <summary>
        /// AutoBind paths are relative to this GameObject; these fields are filled before
        /// OnBindFiledsCompleted runs.
        /// </summary>
        [AutoBind("./NormalNoticeGroup")]
        public GameObject NormalNoticeRoot;

        [AutoBind("./NormalNoticeGroup/NormalNotice")]
        public CommonUIStateController NormalNoticeCtrl;
        [AutoBind("./NormalNoticeGroup/NormalNotice/NormalNoticeText")]
        public Text NormalNoticText;

        [AutoBind("./UrgentNoticeImage")]
        public GameObject UrgentNoticeObj;
        /// <summary>
        /// Copy under CanvasVolatile, shown and hidden in step with UrgentNoticeObj.
        /// </summary>
        [AutoBind("./CanvasVolatile/UrgentNoticeImage")]
        public GameObject UrgentNoticeObjVolatile;
        [AutoBind("./CanvasVolatile/UrgentNoticeImage/UrgentNoticeText")]
        public Text UrgentNoticeText;

        [AutoBind("./NPCChatUIPrefabDummy")]
        public Transform NPCChatUIPrefabDummy;

        [AutoBind("./QuestInfoDummy")]
        public GameObject QuestInfoDummy;

        [AutoBind("./BackToStationNotic")]
        public GameObject m_questFinishNoticeRoot;

        [AutoBind("./ShipMoveState/MoveState")]
        public GameObject ShipMoveStateRoot;
        [AutoBind("./ShipMoveState/MoveState/ShipMoveStateText")]
        public Text ShipMoveStateText;
        /// <summary>
        /// Same node as ShipMoveStateText, bound as its TweenScale component.
        /// </summary>
        [AutoBind("./ShipMoveState/MoveState/ShipMoveStateText")]
        public TweenScale ShipMoveStateTextTween;
        [AutoBind("./ShipMoveState/TargetName")]
        public GameObject TargetNameRoot;
        [AutoBind("./ShipMoveState/TargetName/TargetNameText")]
        public Text TargetNameText;

        [AutoBind("./PvpKillNotic")]
        public EffectPlayManager m_pvpKillNoticeEffectPlayer;

        [AutoBind("./BuffNoticPanelRoot")]
        public Transform m_buffNoticeRoot;

        [AutoBind("./CanvasVolatile/SceneProcessBarRoot")]
        public GameObject SceneProcessBarRoot;

        [AutoBind("./NewAreaArriveDummy")]
        public GameObject NewAreaArriveDummy;

        [AutoBind("./InterveneNoticPanel")]
        public GameObject WingShipNoticePanel;
        [AutoBind("./InterveneNoticPanel/DetailGroup")]
        public CommonUIStateController WingShipTextCtrl;
        [AutoBind("./InterveneNoticPanel/DetailGroup/CaptainAndTextGroup/CaptainIconGroup/IconImage")]
        public Image WingShipIconImage;

        [AutoBind("./InterveneNoticPanel/DetailGroup/CaptainAndTextGroup/LeaveStationText")]
        public Text WingShipLeaveStationText;
        [AutoBind("./InterveneNoticPanel/DetailGroup/CaptainAndTextGroup/ArrivedText")]
        public Text WingShipArrivedText;
        [AutoBind("./InterveneNoticPanel/DetailGroup/CaptainAndTextGroup/DestoryText")]
        public Text WingShipDestroyText;
        [AutoBind("./InterveneNoticPanel/DetailGroup/CaptainAndTextGroup/EvacuateText")]
        public Text WingShipEvacuateText;

        [AutoBind("./GlobalNotice/TextMask/NoticeText")]
        public CommonUIStateController AnnouncementTextCtrl;
        /// <summary>
        /// Same node as AnnouncementTextCtrl, bound as the Text whose layout
        /// IsNeedGetNextAnnouncement reads.
        /// </summary>
        [AutoBind("./GlobalNotice/TextMask/NoticeText")]
        public Text AnnouncementText;
        [AutoBind("./GlobalNotice")]
        public GameObject AnnouncementGameObject;
        [AutoBind("./GlobalNotice/BGImage")]
        public Button AnnouncementButton;

        [AutoBind("./NavigationUIPanel")]
        public GameObject NavigationPanel;

        [AutoBind("./FullScreenEffectInfoPanel")]
        public GameObject m_fullScreenEffectInfoPanel;

        #region UI Controller
        /// <summary>
        /// Assigned in OnBindFiledsCompleted, except m_newAreaInfoUICtrl, which
        /// ShowNewArriveSolarSystemInfo creates on first use.
        /// </summary>
        public SolarSystemQuestFinishMsgBoxUIController m_questFinishMsgBoxUICtrl;
        public SolarSystemBuffNoticeContainerUIController m_buffNoticeContainerUICtrl;
        public SolarSystemSceneProcessUIController m_sceneProcessUICtrl;
        public CommonNewAreaInfoUIController m_newAreaInfoUICtrl;
        public CommonQuestInfoUIController m_questInfoUICtrl;
        public SolarSystemNavigationUIController CurrentSolarSystemNavigationUICtrl;
        #endregion

        #region Ctrl Fields
        /// <summary>
        /// Hide timer handles kept so a newer show can stop an older timer before starting its own.
        /// </summary>
        Coroutine m_urgentNoticeDelayHideCoroutine;
        Coroutine m_urgentNoticeVolatileDelayHideCoroutine;
        Coroutine m_normalNoticeDelayHideCoroutine;
        int m_currQuestRewardIndex;
        /// <summary>
        /// True between ShowQuestMsg and HideQuestMsg; decides whether notice-hide paths restore
        /// the quest info panel.
        /// </summary>
        bool m_isQuestMsgShowing = false;
        List<QuestRewardInfo> m_rewardList;
        Dictionary<string, UnityEngine.Object> m_resDict;
        #endregion

        /// <summary>
        /// Cached wormhole debuff warning; null until
        /// GetOrCreateFullScreenEffectForWormholeDebuffWarning builds it.
        /// </summary>
        private WormholeDebuffWarningUIController m_fullScreenEffectForWormholeDebuffWarning = null;
    }
}

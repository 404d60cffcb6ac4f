/*
 * Runs the new-player guide overlay: it binds its prefab children, creates an NPC chat panel and
 * an NPC talker dialog at setup, and overrides inherited hooks to draw the mask panels, the
 * operation-area highlight, the notice and a connecting line. Inherited state such as m_stepInfo,
 * m_operationAreaRect and m_npcDialogRect drives these hooks. OnBindFiledsCompleted must run
 * before Reset, because Reset uses the created controllers without null checks. UpdateNpcDialog
 * shows either the chat panel or the talker dialog. Only the chat path stores m_npcDialogRect,
 * which ShowLineEffect reads when the highlight is shown. Background clicks and talker answers
 * both end in OnOperationAreaClicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    //新手引导面板
    public class UserGuideUIController : UserGuideUIControllerBase
    {
        /// <summary>
        /// Filled in OnBindFiledsCompleted from a fresh instance of the chat prefab. It starts
        /// hidden and is later moved under one of the chat dummies.
        /// </summary>
        public NPCChatUIController m_npcChatUICtrl;
        public NpcTalkerDialogUIController m_npcTalkerDialogUICtrl;

        /// <summary>
        /// Full-screen click catcher. Its EventOnPointClick is routed to OnPassEventClickEvent,
        /// which decides whether the click reaches the UI underneath.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./BG")]
        public PassAllEventUIController PassEventUICtrl;

        /// <summary>
        /// The four mask buttons all share the OnMaskPanelClicked handler. Their RectTransforms are
        /// bound again below under the same paths.
        /// </summary>
        [AutoBind("./MaskPanelRoot/MaskPanelLeft")]
        protected Button MaskPanelLeftButton;

        [AutoBind("./MaskPanelRoot/MaskPanelRight")]
        protected Button MaskPanelRightButton;

        [AutoBind("./MaskPanelRoot/MaskPanelTop")]
        protected Button MaskPanelTopButton;

        [AutoBind("./MaskPanelRoot/MaskPanelBottom")]
        protected Button MaskPanelBottomButton;

        /// <summary>
        /// ShowLineEffect draws no line while this rect's sizeDelta is zero.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaButton")]
        protected RectTransform m_operationAreaButtonRect;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot/MaskPanelLeft")]
        protected RectTransform m_maskPanelLeft;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot/MaskPanelRight")]
        protected RectTransform m_maskPanelRight;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot/MaskPanelTop")]
        protected RectTransform m_maskPanelTop;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot/MaskPanelBottom")]
        protected RectTransform m_maskPanelBottom;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot/MaskPanelCenter")]
        protected RectTransform m_maskPanelCenter;

        [ZendaNex.Runtime.Prefab.AutoBind("./MaskPanelRoot")]
        protected CommonUIStateController m_maskPanelCtrl;

        /// <summary>
        /// Its state names are the step's effect mode strings, so a mode with no matching state
        /// cannot be shown through this controller.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaEffectRoot")]
        protected CommonUIStateController m_opreationAreaEffectStateCtrl;

        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaEffectRoot/OperationAreaEffectRect")]
        protected GameObject m_operationAreaEffectRect;

        [ZendaNex.Runtime.Prefab.AutoBind("./OperationNoticeCenter")]
        protected GameObject m_opreationNoticeGoCenter;

        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaEffectRoot/OperationAreaEffectRound")]
        protected GameObject m_operationAreaEffectRound;

        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaEffectRoot/OperationAreaEffectHorizDrag")]
        protected GameObject m_operationAreaEffectHorizDrag;

        /// <summary>
        /// Only consulted in "Round" mode, where it follows the step's isShowMaskPanel flag.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./OperationAreaEffectRoot/OperationAreaEffectRound/MaskImage")]
        protected GameObject m_operationAreaEffectRoundBlackMask;

        /// <summary>
        /// Root of the line drawn between the NPC dialog and the operation area.
        /// HideOperationAreaEffectImp deactivates it and ShowLineEffectImp reactivates it.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./Line")]
        protected CommonUIStateController m_lineEffectStateCtrl;

        [ZendaNex.Runtime.Prefab.AutoBind("./Line/LineImage")]
        protected GameObject m_lineImage;

        [ZendaNex.Runtime.Prefab.AutoBind("./Line/EndPointImage")]
        protected GameObject m_lineEndPoint;

        [ZendaNex.Runtime.Prefab.AutoBind("./Line/StartPointImage")]
        protected GameObject m_lineStartPoint;

        /// <summary>
        /// The order of its children sets the index that UpdateNPCChatPanel receives as
        /// npcChatDummyIndex.
        /// </summary>
        [ZendaNex.Runtime.Prefab.AutoBind("./NPCChatDummyRoot")]
        protected GameObject m_npcChatDummyRoot;

        /// <summary>
        /// Where the operation-area center lies relative to the NPC dialog rect. GetPositionType
        /// computes it and ShowLineEffect uses it to choose candidate edge midpoints.
        /// </summary>
        protected enum PositionType
        {
            Left,
            LeftUp,
            Up,
            RightUp,
            Right,
            RightDown,
            Down,
            LeftDown,
        }

        /// <summary>
        /// Parent of the talker dialog instance, so that dialog keeps a fixed place on screen.
        /// </summary>
        [AutoBind("./NPCTalkerDummyRoot/NPCTalkerDummy1")]
        protected GameObject m_npcTalkerDialogDummy;
        /// <summary>
        /// Rewritten by every chat or talker update. OnShowOperationAreaEffect draws the line only
        /// while it is true.
        /// </summary>
        protected bool m_isShowNPCDialog = true;
        /// <summary>
        /// Mirrors the last SetOperationAreaButtonEnable call. A click is forwarded only when this
        /// flag and the inherited m_isPassEventSetting are both true.
        /// </summary>
        protected bool m_isPassEvent = true;

        protected const string OpreationAreaEffectState_OnShow = "OnShow";

        /// <summary>
        /// Starts at -1, which no valid dummy index matches, so the first chat shown counts as a
        /// new step.
        /// </summary>
        int currentNpcChatDummyIndex = -1;

        /// <summary>
        /// Collects the chat dummies, creates and hides both NPC views, and wires every click
        /// handler. Later calls on those views depend on this having run.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            for (int i = 0; i < m_npcChatDummyRoot.transform.childCount; i++)
            {
                m_npcDialogDummyPositionList.Add(m_npcChatDummyRoot.transform.GetChild(i).gameObject);
            }


            // The chat instance is first parented here without keeping world position.
            // UpdateNPCChatPanel moves it under a dummy later.
            GameObject npcChatPrefab = GetAssetInContainer<GameObject>("NPCChatPanelUIPrefab");
            var npcchatPrefabGo = GameObject.Instantiate(npcChatPrefab);
            npcchatPrefabGo.transform.SetParent(this.transform, false);
            PrefabControllerCreater.CreateAllControllers(npcchatPrefabGo);

             

            // The controller is looked up only after CreateAllControllers has run on the new
            // instance.
            m_npcChatUICtrl = npcchatPrefabGo.GetComponent<NPCChatUIController>();
            m_npcChatUICtrl.gameObject.SetActive(false);


            GameObject npcTalkerDialogPrefab = GetAssetInContainer<GameObject>("NPCTalkerDialogUIPrefab");
            var npcTalkerDialogPrefabPrefabGo = GameObject.Instantiate(npcTalkerDialogPrefab);
            npcTalkerDialogPrefabPrefabGo.transform.SetParent(m_npcTalkerDialogDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(npcTalkerDialogPrefabPrefabGo);

            m_npcTalkerDialogUICtrl = npcTalkerDialogPrefabPrefabGo.GetComponent<NpcTalkerDialogUIController>();
            m_npcTalkerDialogUICtrl.gameObject.SetActive(false);


            // Answering the talker's first choice advances the guide in the same way as clicking
            // the operation area.
            m_npcTalkerDialogUICtrl.SetButtonClickListener("Choosen1Button", OnNPCTalkerAnswerButtonClick);

            PassEventUICtrl.EventOnPointClick += OnPassEventClickEvent;

            MaskPanelLeftButton.onClick.AddListener(OnMaskPanelClicked);
            MaskPanelRightButton.onClick.AddListener(OnMaskPanelClicked);
            MaskPanelTopButton.onClick.AddListener(OnMaskPanelClicked);
            MaskPanelBottomButton.onClick.AddListener(OnMaskPanelClicked);
        }

        /// <summary>
        /// The null check lets this run before setup without error.
        /// </summary>
        public void Tick()
        {
            if (m_npcChatUICtrl != null)
            {
                m_npcChatUICtrl.Tick();
            }
        }

        /// <summary>
        /// Hides every guide element and both NPC views. currentNpcChatDummyIndex is kept, so a
        /// later chat at the same dummy is not treated as a new step.
        /// </summary>
        public override void Reset()
        {
            HideOperationAreaEffect();
            HideOperationNotice();
            SetMaskPanelEnable(false);
            m_npcChatUICtrl.HideAndClear();
            m_npcChatUICtrl.gameObject.SetActive(false);
            m_npcTalkerDialogUICtrl.gameObject.SetActive(false);
        }


        public void ShowUserGuidePanel(bool isShow)
        {
            this.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Also records the flag locally so that OnPassEventClickEvent can read it.
        /// </summary>
        protected override void SetOperationAreaButtonEnable(bool enable)
        {
            base.SetOperationAreaButtonEnable(enable);
            m_isPassEvent = enable;
        }

        protected override void OnShowOperationAreaEffect()
        {
            // The mode string is used directly as the state name, for example "Rect", "Round" or
            // "HorizDrag".
            m_opreationAreaEffectStateCtrl.SetToUIStateExtra(m_stepInfo.OpreationAreaEffectMode, false, true);
            if (m_stepInfo.OpreationAreaEffectMode == "Round")
            {
                m_operationAreaEffectRoundBlackMask.gameObject.SetActive(m_stepInfo.isShowMaskPanel);
            }

            // The line depends on m_npcDialogRect, which UpdateNPCChatPanel sets. In the talker
            // dialog path that rect is never refreshed, so the line is drawn only for the chat panel.
            if (m_isShowNPCDialog && m_npcChatUICtrl.gameObject.activeSelf)
            {
                ShowLineEffect();
            }
        }

        protected override void ShowMaskPanel(bool isShow)
        {
            // Maps the flag onto the mask root's "Show" and "Hide" states.
            m_maskPanelCtrl.SetToUIStateExtra(isShow ? "Show" :  "Hide", false, true);
        }

        /// <summary>
        /// Hides all three effect shapes and the line, whatever the current mode.
        /// </summary>
        protected override void HideOperationAreaEffectImp()
        {
            m_operationAreaEffectRect.SetActive(false);
            m_operationAreaEffectRound.SetActive(false);
            m_operationAreaEffectHorizDrag.SetActive(false);
            m_lineEffectStateCtrl.gameObject.SetActive(false);
        }
        
        protected override void HideOperationNoticeImp()
        {
            m_opreationNoticeGoCenter.SetActive(false);
        }
        
        protected override void OnShowOpreationNotice()
        {
            // Passing true also finds an EffectPlayManager on an inactive child, so the tween
            // restarts each time a notice is shown.
            var playManager = m_opreationNoticeGoCenter.GetComponentInChildren<EffectPlayManager>(true);
            if (playManager != null)
            {
                playManager.RePlayTween();
            }
        }

        /// <summary>
        /// Picks the highlight object for the step's mode. Any other mode string returns null.
        /// </summary>
        protected override GameObject GetOperationAreaEffectGo()
        {
            if (m_stepInfo.OpreationAreaEffectMode == "Rect")
            {
                return m_operationAreaEffectRect;
            }
            else if (m_stepInfo.OpreationAreaEffectMode == "Round")
            {
                return m_operationAreaEffectRound;
            }
            else if (m_stepInfo.OpreationAreaEffectMode == "HorizDrag")
            {
                return m_operationAreaEffectHorizDrag;
            }
            return null;
        }

        /// <summary>
        /// useNPCChat selects the chat panel, which uses a dummy and an offset. Otherwise the
        /// talker dialog is used, which needs neither.
        /// </summary>
        protected override void UpdateNpcDialog(UserGuideStepInfo.IPageInfo pageInfo, bool useNPCChat, int npcChatDummyIndex, Vector2 offset
            , Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            if (useNPCChat)
            {
                UpdateNPCChatPanel(pageInfo, npcChatDummyIndex, offset, dynamicResCacheDict);
            }
            else
            {
                UpdateNPCTalkerDialog(pageInfo, dynamicResCacheDict);
            }
        }

        /// <summary>
        /// Hides the talker dialog first, so at most one NPC view is visible after this call.
        /// </summary>
        protected void UpdateNPCChatPanel(UserGuideStepInfo.IPageInfo pageInfo, int npcChatDummyIndex, Vector2 offset
            , Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_npcTalkerDialogUICtrl.gameObject.SetActive(false);
            // A null page counts as a page with no dialog, so the chat panel is hidden.
            if (pageInfo == null)
            {
                m_isShowNPCDialog = false;
            }
            else
            {
                m_isShowNPCDialog = pageInfo.IsShowNPCDialog();
            }

            if (m_isShowNPCDialog)
            {
                GameObject upDummy = null;
                // A negative index or an index past the end of the list leaves upDummy null, and
                // the method then returns without updating the panel.
                if (npcChatDummyIndex >= 0 && npcChatDummyIndex < m_npcDialogDummyPositionList.Count)
                {
                    upDummy = m_npcDialogDummyPositionList[npcChatDummyIndex];
                }

                if (upDummy == null)
                {
                    return;
                }

                // Reparenting without keeping world position makes the offset below relative to
                // the chosen dummy.
                m_npcChatUICtrl.transform.SetParent(upDummy.transform, false);
                (m_npcChatUICtrl.transform as RectTransform).anchoredPosition = offset;
                m_npcChatUICtrl.gameObject.SetActive(true);

				// True when the dummy differs from the previous call. For example, 0 followed by 0
				// is false and 0 followed by 2 is true.
				bool isNewStep = currentNpcChatDummyIndex != npcChatDummyIndex;
				float displayTimeSeconds = 0f;
				// The display time stays 0 when the step ends by clicking the operation area.
				// Otherwise the configured constant is read as milliseconds, so 3000 becomes 3
				// seconds.
				if(!m_isEndStepByOperatorAreaClick)
				{
					displayTimeSeconds = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_NPCTalkerChatDurationTime).Value / 1000f;
				}

                m_npcChatUICtrl.ShowNPCChatInfo(pageInfo.GetNPCIconPath(), pageInfo.GetNPCName(), pageInfo.GetDialogStr(), true,
                    dynamicResCacheDict, pageInfo.IsRemoteNPC(), true, true, isNewStep, pageInfo.GetDialogAudioPath(), 
                    displayTimeSeconds);
                // Stored after the show call so that isNewStep always compares against the
                // previous call.
                currentNpcChatDummyIndex = npcChatDummyIndex;
                RectTransform rt = m_npcChatUICtrl.transform as RectTransform;
                // This rect is what ShowLineEffect tests against the operation area. For example,
                // a dummy at (100,200) with offset (10,-20) gives position (110,180), and the
                // panel's sizeDelta gives the size.
                m_npcDialogRect = CreateRect((upDummy.transform as RectTransform).anchoredPosition + offset, rt.sizeDelta);

            }
            else
            {
                m_npcChatUICtrl.gameObject.SetActive(false);

            }
        }

        /// <summary>
        /// Hides the chat panel first. That keeps the chat-panel check in OnShowOperationAreaEffect
        /// false for talker pages.
        /// </summary>
        protected void UpdateNPCTalkerDialog(UserGuideStepInfo.IPageInfo pageInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_npcChatUICtrl.gameObject.SetActive(false);

            if (pageInfo == null)
            {
                m_isShowNPCDialog = false;
            }
            else
            {
                m_isShowNPCDialog = pageInfo.IsShowNPCDialog();
            }

            if(m_isShowNPCDialog)
            {
                m_npcTalkerDialogUICtrl.gameObject.SetActive(true);

                // The page must be a UserGuideUITask.PageInfo. For any other IPageInfo the as-cast
                // gives null, and the next call dereferences it.
                UserGuideUITask.PageInfo pageInfo1 = pageInfo as UserGuideUITask.PageInfo;
                var npcIconSprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict,
                    pageInfo1.GetNPCIconPath());


				// A new, empty NpcDialogInfo and index 0 are passed with the fixed name "npcname",
				// so only the icon and the dialog text come from the page.
				NpcDialogInfo npcDialogInfo = new NpcDialogInfo();
                m_npcTalkerDialogUICtrl.UpdateNpcDialogContent("npcname", npcIconSprite, pageInfo1.GetDialogStr(),
                    npcDialogInfo, 0, dynamicResCacheDict);

            }
            else
            {
                m_npcTalkerDialogUICtrl.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Uses the laid-out rect size rather than the sizeDelta stored in UpdateNPCChatPanel. It
        /// returns zero before the panel exists.
        /// </summary>
        protected override Vector2 GetNpcDialogSize()
        {
            if (m_npcChatUICtrl != null)
            {
                Rect rt = (m_npcChatUICtrl.transform as RectTransform).rect;
                return rt.size;
            }
            return Vector2.zero;
        }

        /// <summary>
        /// Expects go to carry a RectTransform.
        /// </summary>
        protected override Vector2 GetOperationNoticeSize(GameObject go)
        {
            Rect rt = (go.transform as RectTransform).rect;
            return rt.size;
        }


        /// <summary>
        /// Draws nothing when the dialog rect overlaps the operation area or the operation button
        /// has zero size. Otherwise it classifies the operation-area center against the dialog
        /// rect, offers edge midpoints on the facing sides, and joins the closest pair.
        /// </summary>
        protected void ShowLineEffect()
        {
            if (m_operationAreaRect.Overlaps(m_npcDialogRect))
            {
                return;
            }
            if (m_operationAreaButtonRect.sizeDelta == Vector2.zero)
            {
                return;
            }
            // Example: dialog x 0..100, y 0..50 and operation center (30,80). The center is left
            // of mid-x, right of min.x and above max.y, so the result is Up.
            PositionType positionType = GetPositionType(m_npcDialogRect, m_operationAreaRect.center);

            //select line
            Vector2 startPos = Vector2.zero;
            Vector2 endPos = Vector2.zero;
            Vector2 npcDialogCenterUp = new Vector2(m_npcDialogRect.center.x, m_npcDialogRect.max.y);
            Vector2 npcDialogCenterRight = new Vector2(m_npcDialogRect.max.x, m_npcDialogRect.center.y);
            Vector2 npcDialogCenterDown = new Vector2(m_npcDialogRect.center.x, m_npcDialogRect.min.y);
            Vector2 npcDialogCenterLeft = new Vector2(m_npcDialogRect.min.x, m_npcDialogRect.center.y);

            Vector2 operationAreaCenterUp = new Vector2(m_operationAreaRect.center.x, m_operationAreaRect.max.y);
            Vector2 operationAreaCenterRight = new Vector2(m_operationAreaRect.max.x, m_operationAreaRect.center.y);
            Vector2 operationAreaCenterDown = new Vector2(m_operationAreaRect.center.x, m_operationAreaRect.min.y);
            Vector2 operationAreaCenterLeft = new Vector2(m_operationAreaRect.min.x, m_operationAreaRect.center.y);


            // Straight cases fix one dialog edge and try the three operation edges that are not
            // facing away from it. Diagonal cases try two edges on each side.
            switch (positionType)
            {
                case PositionType.Left:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterLeft },
                        new List<Vector2> { operationAreaCenterRight,operationAreaCenterUp, operationAreaCenterDown }, out startPos, out endPos);
                    break;
                case PositionType.Right:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterRight },
                        new List<Vector2> { operationAreaCenterLeft, operationAreaCenterUp, operationAreaCenterDown }, out startPos, out endPos);
                    break;
                case PositionType.Up:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterUp },
                        new List<Vector2> { operationAreaCenterLeft, operationAreaCenterRight, operationAreaCenterDown }, out startPos, out endPos);
                    break;
                case PositionType.Down:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterDown },
                        new List<Vector2> { operationAreaCenterLeft, operationAreaCenterRight, operationAreaCenterUp }, out startPos, out endPos);
                    break;
                case PositionType.LeftUp:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterUp, npcDialogCenterLeft },
                        new List<Vector2> { operationAreaCenterRight, operationAreaCenterDown }, out startPos, out endPos);
                    break;
                case PositionType.LeftDown:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterLeft,npcDialogCenterDown },
                        new List<Vector2> { operationAreaCenterRight, operationAreaCenterUp }, out startPos, out endPos);
                    break;
                case PositionType.RightUp:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterRight, npcDialogCenterUp },
                        new List<Vector2> { operationAreaCenterLeft, operationAreaCenterDown }, out startPos, out endPos);
                    break;
                case PositionType.RightDown:
                    GetNearestPosBetweenList(new List<Vector2> { npcDialogCenterRight, npcDialogCenterDown },
                        new List<Vector2> { operationAreaCenterLeft, operationAreaCenterUp }, out startPos, out endPos);
                    break;
            }

            ShowLineEffectImp(startPos, endPos);
        }

        /// <summary>
        /// The first split is on the rect's center x. A point strictly within the rect's x span
        /// gets Up or Down only when it lies outside the y span. Example: a point inside the rect,
        /// such as (30,20) for x 0..100, y 0..50, reaches the final return and yields Left. A point
        /// at or beyond a side edge gets a diagonal or straight side result.
        /// </summary>
        protected PositionType GetPositionType(Rect rect, Vector2 pos)
        {
            if (pos.x < rect.center.x)
            {
                if (pos.x > rect.min.x)
                {
                    if (pos.y > rect.max.y)
                    {
                        return PositionType.Up;
                    }
                    else if (pos.y < rect.min.y)
                    {
                        return PositionType.Down;
                    }
                }
                else
                {
                    if(pos.y > rect.max.y)
                    {
                        return PositionType.LeftUp ;
                    }
                    else if(pos.y < rect.min.y)
                    {
                        return PositionType.LeftDown;
                    }
                    return PositionType.Left;
                }
            }
            else
            {
                if (pos.x < rect.max.x)
                {
                    if (pos.y > rect.max.y)
                    {
                        return PositionType.Up;
                    }
                    else if (pos.y < rect.min.y)
                    {
                        return PositionType.Down;
                    }
                }
                else
                {
                    if (pos.y > rect.max.y)
                    {
                        return PositionType.RightUp;
                    }
                    else if (pos.y < rect.min.y)
                    {
                        return PositionType.RightDown;
                    }
                    return PositionType.Right;
                }
            }
            return PositionType.Left;
        }

        /// <summary>
        /// Compares squared distances, because only the ordering matters. Using &lt;= means a tie
        /// goes to the later pair. For example, with start (0,0) and ends (3,4) and (0,5), both
        /// give 25, so (0,5) wins. Empty lists leave both outputs at zero.
        /// </summary>
        protected void GetNearestPosBetweenList(List<Vector2> startPosList, List<Vector2> endPosList, out Vector2 startPos, out Vector2 endPos)
        {
            startPos = Vector2.zero;
            endPos = Vector2.zero;
            float miniDis = float.MaxValue;
            foreach (var start  in startPosList)
            {
                foreach(var end in endPosList)
                {
                    var dis = (start.x - end.x) * (start.x - end.x) + (start.y - end.y) * (start.y - end.y);
                    if (dis <= miniDis)
                    {
                        miniDis = dis;
                        startPos = start;
                        endPos = end;
                    }
                }
            }


        }

        /// <summary>
        /// Stretches the line image to the start–end distance, anchors it at the start, rotates it
        /// toward the end, and places the two end-point images.
        /// </summary>
        protected void ShowLineEffectImp(Vector2 startPos, Vector2 endPos)
        {
            var dis = Vector2.Distance(startPos, endPos);
            var lineImageRect = m_lineImage.transform as RectTransform;
            var lineImageRectSize = lineImageRect.sizeDelta;
            lineImageRect.sizeDelta = new Vector2(dis, lineImageRectSize.y);
            lineImageRect.anchoredPosition = new Vector2(startPos.x, startPos.y);
            // The rotation is measured from the negative x axis, so the image's local -x direction
            // ends up pointing from start to end.
            Vector2 middlePos = new Vector2(-1,0);
            Vector2 newMiddle = endPos - startPos;
            // Vector2.Angle is unsigned, from 0 to 180. For example, end (0,100) gives 90, which
            // is negated to -90 because the end lies above the start; rotating (-1,0) by -90
            // degrees gives (0,1). End (0,-100) keeps +90, which gives (0,-1).
            var angle = Vector2.Angle(middlePos, newMiddle.normalized);
            if (endPos.y > startPos.y)
            {
                angle = -angle;
            }
            lineImageRect.localRotation = Quaternion.AngleAxis(angle, UnityEngine.Vector3.forward);
            (m_lineEndPoint.transform as RectTransform).anchoredPosition = endPos;
            (m_lineStartPoint.transform as RectTransform).anchoredPosition = startPos;

            m_lineEffectStateCtrl.gameObject.SetActive(true);
            // Re-entering OnShow each time the line is drawn also replays its show state.
            m_lineEffectStateCtrl.SetToUIStateExtra(OpreationAreaEffectState_OnShow, false, true);

        }

        protected void OnNPCTalkerAnswerButtonClick(UIControllerBase ctrl)
        {
            OnOperationAreaClicked();
        }

        /// <summary>
        /// Does nothing while global UI input is disabled, not even advancing the guide. Otherwise
        /// the click is either forwarded, when both pass flags are true, or answered with the
        /// normal click sound. In both cases it then goes on to OnOperationAreaClicked.
        /// </summary>
        protected void OnPassEventClickEvent(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            UserGuideUITask.UserGuideDebug("-点击行为产生");
            if (!UIManager.Instance.IsGlobalUIInputEnable())
            {
                return;
            }

            UserGuideUITask.UserGuideDebug("-点击行为起效");
			
            if (m_isPassEvent && m_isPassEventSetting)
            { 
                UserGuideUITask.UserGuideDebug("-点击事件穿透执行");
                passAction(eventData);
            }
            else
            {
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_UI_ClickNormal);
            }
            OnOperationAreaClicked();
        }

        public void PrintfPanelState()
        {

        }

        /// <summary>
        /// These properties give the inherited layout and notice logic the objects bound above.
        /// </summary>
        protected override RectTransform OperationAreaButtonRect => m_operationAreaButtonRect;
        protected override RectTransform MaskPanelLeft => m_maskPanelLeft;

        protected override RectTransform MaskPanelRight => m_maskPanelRight;

        protected override RectTransform MaskPanelTop => m_maskPanelTop;

        protected override RectTransform MaskPanelBottom => m_maskPanelBottom;

        protected override RectTransform MaskPanelCenter => m_maskPanelCenter;


        protected override GameObject OperationNoticeGoCenter => m_opreationNoticeGoCenter;

        /// <summary>
        /// Only the center notice object exists in this panel, so every other notice position
        /// returns null.
        /// </summary>
        protected override GameObject OperationNoticeGoLeft => null;

        protected override GameObject OperationNoticeGoRight => null;


        protected override GameObject OperationNoticeGoTop => null;

        protected override GameObject OperationNoticeGoBottom => null;
    }
}

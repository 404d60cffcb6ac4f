/*
 * Runs a step-by-step user guide overlay. A step description holds a highlighted operation area in
 * canvas-local coordinates, display flags and a list of dialog pages. An abstract controller lays
 * out a mask frame, a button, a notice and an effect around that area, and turns clicks into a
 * next-page event or an operation-area event. An abstract UI task owns the current step and page
 * index and subscribes to those events. On each redraw it passes the step, the page and whether
 * the last page is reached into the controller's UpdateView. Mask clicks advance pages until the
 * last one; after that, clicks end the step through OnStepEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace EllaLio.ZendaNex.Runtime.UI
{
    public abstract class UserGuideUIControllerBase : UIControllerBase
    {
        /// <summary>
        /// Compared by reference in UpdateView, so only handing over a different step object counts
        /// as a step change and rebuilds the layout.
        /// </summary>
        protected UserGuideStepInfo m_stepInfo;
        protected bool m_isEnableOperationArea = false;
        /// <summary>
        /// When true, mask clicks on the last page are ignored and only the operation-area button
        /// can end the step.
        /// </summary>
        protected bool m_isEndStepByOperatorAreaClick = false;
        /// <summary>
        /// Holds the area as a Rect whose position is its lower-left corner, built by CreateRect
        /// from the step's center and size.
        /// </summary>
        protected Rect m_operationAreaRect;
        protected Rect m_npcDialogRect;
        protected bool m_isPassEventSetting = true;
        protected string m_operationAreaEffectMode;
        protected List<GameObject> m_npcDialogDummyPositionList =new List<GameObject>();
        public event Action EventOnNextPageClicked;

        public event Action<bool> EventOnOperationAreaClicked;

        /// <summary>
        /// Step-level layout (button, mask, effect) is rebuilt only when the step object changes.
        /// The dialog for the current page and the button and notice state are refreshed on every
        /// call. isEnableOperationArea comes from the task and is true only once the last page is
        /// reached.
        /// </summary>
        public virtual void UpdateView(UserGuideStepInfo stepInfo, int currPageIndex, bool isEnableOperationArea,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            bool isStepChanged = false;
            m_isEnableOperationArea = isEnableOperationArea;
            if (m_stepInfo != stepInfo)
            {
                isStepChanged = true;
                m_stepInfo = stepInfo;
                m_isEndStepByOperatorAreaClick = stepInfo.isStepEndByOpreatorAreaClick;
                m_operationAreaEffectMode = stepInfo.OpreationAreaEffectMode;
                m_isPassEventSetting = stepInfo.isPassEventOnStepEnd;
                m_operationAreaRect = CreateRect(m_stepInfo.OperationAreaCenter, m_stepInfo.OperationAreaSize);
                UpdateOpreationArea(m_stepInfo.OperationAreaCenter, m_stepInfo.OperationAreaSize);
                // Starts disabled on a step change; the block below re-enables it in the same call
                // when the operation area is enabled.
                SetOperationAreaButtonEnable(false);
            }

            UserGuideStepInfo.IPageInfo currPageInfo = null;
            // An index past the end, or an empty page list, leaves the page null, and
            // UpdateNpcDialog receives null.
            if (stepInfo.m_pageList.Count > 0 && currPageIndex < stepInfo.m_pageList.Count)
            {
                currPageInfo = stepInfo.m_pageList[currPageIndex];
            }
            UpdateNpcDialog(currPageInfo, stepInfo.m_useNPCChat, stepInfo.m_npcChatDummyIndex, stepInfo.m_npcChatOffset,dynamicResCacheDict);
            if (isStepChanged)
            {
                HideOperationNotice();
                // The mask, notice and effect are reset only on a step change.
                UpdateMaskPanel(m_stepInfo.OperationAreaCenter, m_stepInfo.OperationAreaSize, m_stepInfo.isShowMaskPanel);
                if (stepInfo.isShowOperationAreaEffect)
                {
                    ShowOperationAreaEffect(m_stepInfo.OperationAreaCenter, m_stepInfo.OperationAreaSize);
                }
                else
                {
                    HideOperationAreaEffect();
                }
            }

            // The button and notice follow the current page on every call, not only on a step
            // change.
            if (isEnableOperationArea)
            {
                SetOperationAreaButtonEnable(true);
                if (stepInfo.isShowOperationNotice)
                {
                    ShowOperationNotice(m_stepInfo.OperationAreaCenter, m_stepInfo.OperationAreaSize);
                }
                else
                {
                    HideOperationNotice();
                }
            }
            else
            {
                SetOperationAreaButtonEnable(false);
                HideOperationNotice();
            }
        }

        protected abstract void UpdateNpcDialog(UserGuideStepInfo.IPageInfo pageInfo, bool useNPCChat, int npcChatDummyIndex, Vector2 offset, Dictionary<string, UnityEngine.Object> dynamicResCacheDict);
        protected abstract RectTransform OperationAreaButtonRect { get; }
        protected abstract RectTransform MaskPanelLeft { get; }
        protected abstract RectTransform MaskPanelRight { get; }
        protected abstract RectTransform MaskPanelTop { get; }
        protected abstract RectTransform MaskPanelBottom { get; }
        protected abstract RectTransform MaskPanelCenter { get; }
        protected abstract GameObject OperationNoticeGoCenter { get; }
        protected abstract GameObject OperationNoticeGoLeft { get; }
        protected abstract GameObject OperationNoticeGoRight { get; }
        protected abstract GameObject OperationNoticeGoTop { get; }
        protected abstract GameObject OperationNoticeGoBottom { get; }


        /// <summary>
        /// The button keeps the area's center but is shrunk to 80 percent, so a 200x100 area gets a
        /// 160x80 button.
        /// </summary>
        protected  void UpdateOpreationArea(Vector2 operationAreaCenter, Vector2 operationAreaSize)
        {
            OperationAreaButtonRect.anchoredPosition = operationAreaCenter;
            SetRectTransformSize(OperationAreaButtonRect, operationAreaSize * 0.8f);
        }

        /// <summary>
        /// The center panel is sized to the area, and the four side panels take their offsets from
        /// it, so this layout only lines up if they share its anchors. Left and right span the
        /// center's height plus one unit each way and stop one unit outside its sides. Top and
        /// bottom span the full width from one unit beyond its top or bottom edge. Only the four
        /// side panels are activated; visibility is then left to ShowMaskPanel.
        /// </summary>
        protected void UpdateMaskPanel(Vector2 operationAreaCenter, Vector2 operationAreaSize, bool isShowMaskPanel)
        {
            SetMaskPanelEnable(true);
            MaskPanelCenter.anchoredPosition = operationAreaCenter;
            SetRectTransformSize(MaskPanelCenter, operationAreaSize);
            MaskPanelLeft.offsetMin = new Vector2(0, MaskPanelCenter.offsetMin.y-1);
            MaskPanelLeft.offsetMax = new Vector2(MaskPanelCenter.offsetMax.x - MaskPanelCenter.rect.width -1, MaskPanelCenter.offsetMax.y+1);
            MaskPanelRight.offsetMin = new Vector2(MaskPanelCenter.offsetMax.x + 1, MaskPanelCenter.offsetMin.y- 1);
            MaskPanelRight.offsetMax = new Vector2(0, MaskPanelCenter.offsetMax.y + 1);
            MaskPanelTop.offsetMin =  new Vector2(0, MaskPanelCenter.offsetMax.y + 1);
            MaskPanelTop.offsetMax = new Vector2(0, 0);
            MaskPanelBottom.offsetMin = new Vector2(0, 0);
            MaskPanelBottom.offsetMax = new Vector2(0, MaskPanelCenter.offsetMin.y - 1);
            ShowMaskPanel(isShowMaskPanel);
        }

        /// <summary>
        /// Empty here, so unless a subclass overrides it the mask panels stay active whatever
        /// isShowMaskPanel says.
        /// </summary>
        protected virtual void ShowMaskPanel(bool isShow)
        {
        }
        protected virtual void SetOperationAreaButtonEnable(bool enable)
        {
            OperationAreaButtonRect.gameObject.SetActive(enable);
        }
        protected void SetMaskPanelEnable(bool enable)
        {
            MaskPanelLeft.gameObject.SetActive(enable);
            MaskPanelRight.gameObject.SetActive(enable);
            MaskPanelTop.gameObject.SetActive(enable);
            MaskPanelBottom.gameObject.SetActive(enable);
        }
        /// <summary>
        /// Hides any previous effect first, then places the effect object on the area if a subclass
        /// supplies one; the base returns none, so only the hook runs.
        /// </summary>
        protected void ShowOperationAreaEffect(Vector2 operationAreaCenter, Vector2 operationAreaSize)
        {
            HideOperationAreaEffectImp();
            var go = GetOperationAreaEffectGo();
            if (go != null)
            {
                go.SetActive(true);
                var rt = go.transform as RectTransform;
                rt.anchoredPosition = operationAreaCenter;
                rt.sizeDelta = operationAreaSize;
            }
            OnShowOperationAreaEffect();
        }
        protected virtual void OnShowOperationAreaEffect()
        {
        }
        protected void HideOperationAreaEffect()
        {
            HideOperationAreaEffectImp();
        }
        protected abstract void HideOperationAreaEffectImp();
        /// <summary>
        /// Hides every notice through the subclass, then positions only the center notice; the
        /// left, right, top and bottom notices are not shown here.
        /// </summary>
        protected void ShowOperationNotice(Vector2 operationAreaCenter, Vector2 operationAreaSize)
        {
            HideOperationNoticeImp();
            if (OperationNoticeGoCenter != null)
            {
                OperationNoticeGoCenter.SetActive(true);
                var rt = OperationNoticeGoCenter.transform as RectTransform;
                rt.anchoredPosition = operationAreaCenter;
            }
            OnShowOpreationNotice();
        }
        protected virtual void OnShowOpreationNotice()
        {
        }
        protected void HideOperationNotice()
        {
            HideOperationNoticeImp();
        }
        protected abstract void HideOperationNoticeImp();
        /// <summary>
        /// A mask click is never an operation-area click, so it always passes false.
        /// </summary>
        protected void OnMaskPanelClicked()
        {
            MaskPanelClickedImp(false);
        }

        /// <summary>
        /// Before the last page, any click raises the next-page event. On the last page, unless the
        /// step needs a button click, the click is forwarded as an operation-area click with the
        /// flag passed in, so a mask click ends the step with false.
        /// </summary>
        protected void MaskPanelClickedImp(bool isClickOperationArea)
        {
            if (m_isEnableOperationArea == false)
            {
                if ((EventOnNextPageClicked != null))
                {
                    EventOnNextPageClicked();
                }
            }
            else
            {
                if (!m_isEndStepByOperatorAreaClick)
                {
                    OperationAreaClickedImp(isClickOperationArea);
                }
            }
        }
        protected void OnOperationAreaClicked()
        {
            OperationAreaClickedImp(true);
        }
        /// <summary>
        /// With the area disabled this falls back to the mask path. That path then only raises the
        /// next-page event, so the two methods cannot call each other in a loop.
        /// </summary>
        protected void OperationAreaClickedImp(bool isClickOperationArea)
        {
            if(m_isEnableOperationArea == false)
            {
                MaskPanelClickedImp(isClickOperationArea);
                return;
            }
            if ((EventOnOperationAreaClicked != null))
            {
                EventOnOperationAreaClicked(isClickOperationArea);
            }
        }

        /// <summary>
        /// Spreads the size change across both offsets by the pivot so the pivot point stays put.
        /// Growing a width from 100 to 160 with pivot x 0.5 moves offsetMin.x by -30 and
        /// offsetMax.x by +30.
        /// </summary>
        protected void SetRectTransformSize(RectTransform trans, Vector2 newSize)
        {
            Vector2 oldSize = trans.rect.size;
            Vector2 deltaSize = newSize - oldSize;
            trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
            trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
        }


        protected abstract Vector2 GetNpcDialogSize();

        protected abstract Vector2 GetOperationNoticeSize(GameObject go);
        public virtual void Reset()
        {
        }
        /// <summary>
        /// For center (0,0) and size (200,100) the Rect starts at (-100,-50) and spans 200 by 100.
        /// </summary>
        protected Rect CreateRect(Vector2 center, Vector2 size)
        {
            var rect = new Rect(center - size / 2, size);
            return rect;
        }


        protected virtual GameObject GetOperationAreaEffectGo()
        {
            return null;
        }
    }

    /// <summary>
    /// Describes one guide step: its display flags, the area to highlight and the dialog pages
    /// shown before the area becomes usable.
    /// </summary>
    public class UserGuideStepInfo
    {
        public int m_stepId;
        public bool isShowOperationAreaEffect = false;
        public string OpreationAreaEffectMode;
        public bool isShowOperationNotice = false;
        public bool isShowMaskPanel = false;
        public bool isStepEndByOpreatorAreaClick = false;
        public bool isPassEventOnStepEnd = false;
        public bool isQuitStepWhenClickMaskArea = false;
        public bool m_useNPCChat;
        public int m_npcChatDummyIndex=1;
        public Vector2 m_npcChatOffset;
        public UITaskBase m_targetTask;
        public int m_dragFlag = 0;
        public float m_dragDistance = 100;
        public string m_waitForTaskName;
        public List<IPageInfo> m_pageList = new List<IPageInfo>();
        private Vector2 m_operationAreaCenter;
        private Vector2 m_operationAreaSize;
        public int m_dragFlagTypeOnStepEnd = -1;
        private const float DefaultClickRadious = 100f;
        private const float MiniClickRadious = 15f;

        public Vector2 OperationAreaCenter => m_operationAreaCenter;

        public Vector2 OperationAreaSize => m_operationAreaSize;

        /// <summary>
        /// Stores the center as given; the size goes through the minimum-size substitution.
        /// </summary>
        public void SetOperationAreaInfo(Vector2 center, Vector2 size)
        {
            m_operationAreaCenter = center;
            m_operationAreaSize = SetRectransform(size);
        }

        /// <summary>
        /// Maps the transform's world position to screen space, then into the local space of a
        /// Canvas found under the camera's object. It then moves the point from the pivot to the
        /// rect's center: with pivot (0,0) and size 200x100, the center is the point plus (100,50).
        /// </summary>
        public void SetOperationAreaInfo(Camera canvasCamera, RectTransform trans)
        {
            Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(canvasCamera, trans.position);
            var canvas = canvasCamera.GetComponentInChildren<Canvas>(true);
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.gameObject.transform as RectTransform, screenPos,
                canvasCamera, out pos);
            m_operationAreaSize = SetRectransform(trans.rect.size);
            m_operationAreaCenter = pos - new Vector2(m_operationAreaSize.x * (trans.pivot.x - 0.5f),
                m_operationAreaSize.y * (trans.pivot.y - 0.5f));
        }

        /// <summary>
        /// The screen point is taken as the area's center, with no pivot correction.
        /// </summary>
        public void SetOperationAreaInfo(Camera canvasCamera, Vector2 screenPos, Vector2 size)
        {
            var canvas = canvasCamera.GetComponentInChildren<Canvas>(true);
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.gameObject.transform as RectTransform, screenPos,
                canvasCamera, out pos);
            m_operationAreaSize = SetRectransform(size);
            m_operationAreaCenter = pos;
        }

        /// <summary>
        /// Sets the size as given, skipping the minimum-size substitution that the
        /// SetOperationAreaInfo overloads apply.
        /// </summary>
        public void SetOperationAreaSize(Vector2 size)
        {
            m_operationAreaSize = size;
        }

        /// <summary>
        /// Only when both sides are under 15 is the size replaced with 100x100. So (10,10) becomes
        /// (100,100), while (10,40) is kept.
        /// </summary>
        private Vector2 SetRectransform(Vector2 size)
        {
            if (size.x < MiniClickRadious && size.y < MiniClickRadious)
            {
                return new Vector2(DefaultClickRadious, DefaultClickRadious);
            }
            return size;
        }

        /// <summary>
        /// Runs after the field initializers, so a new step passes events on step end by default
        /// even though the field starts as false.
        /// </summary>
        public UserGuideStepInfo()
        {
            isPassEventOnStepEnd= true;
        }


        public interface IPageInfo
        {
            bool IsShowNPCDialog();
            string GetNPCIconPath();
            bool IsRemoteNPC();
            string GetNPCName();
            string GetDialogStr();
            string GetDialogAudioPath();
        }
    }
    /// <summary>
    /// Owns the guide state for one step: the step, the page index and the end callback. It feeds
    /// them to the controller on each update pipeline.
    /// </summary>
    public abstract class UserGuideUITaskBase : UITaskBase
    {
        protected UserGuideStepInfo m_currStepInfo;
        protected bool m_isNeedLoadDynamicRes;
        protected bool m_isCurrStepDragEnd;
        protected Action<UITaskBase, UserGuideStepInfo> m_onEndAction;

        public UserGuideUITaskBase(string name) : base(name)
        {
        }

        protected int m_currPageIndex = 0;


        /// <summary>
        /// Fails the start, and skips the base pipeline, if the intent does not yield valid step
        /// data.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool initOk = InitDataFromUIIntent(intent);
            if (!initOk)
            {
                return false;
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unlike OnStart, this restores the layer state before handing over to the base resume.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool initOk = InitDataFromUIIntent(intent);
            if (!initOk)
            {
                return false;
            }
            InitLayerStateOnLoadAllResCompleted();
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool initOk = InitDataFromUIIntent(intent);
            if (!initOk)
            {
                return false;
            }
            // A new intent is only taken when the main layer is already loaded.
            if (MainLayer == null)
            {
                return false;
            }
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Subscribes only during the initial pipeline so later update pipelines do not attach
            // the handlers again.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                var ctrl = GetUIController();
                ctrl.EventOnNextPageClicked += OnNextPageClicked;
                ctrl.EventOnOperationAreaClicked += OnOperationAreaClicked;
            }
        }

        protected override void UpdateView()
        {
            var ctrl = GetUIController();
            ctrl.UpdateView(m_currStepInfo, m_currPageIndex,IsEnableOperationArea(), m_dynamicResCacheDict);

            // After each redraw, global UI input is blocked for 10 ticks.
            UIManager.Instance.GlobalUIInputBlockForTicks(10);
        }

        protected abstract bool InitDataFromUIIntent(UIIntent uiIntent);

        /// <summary>
        /// True on the last page, or at once when the list is empty (0+1 &gt;= 0). With three
        /// pages, indices 0 and 1 give false and index 2 gives true.
        /// </summary>
        protected bool IsEnableOperationArea()
        {
            return m_currPageIndex + 1 >= m_currStepInfo.m_pageList.Count;
        }

        /// <summary>
        /// Ignored while UI input is disabled.
        /// </summary>
        protected void OnNextPageClicked()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Advances but stops at the last index; with three pages, clicks at index 2 keep it at
            // 2, and an empty list stays at 0. The redraw then runs through the update pipeline.
            m_currPageIndex = m_currPageIndex + 1 >=m_currStepInfo.m_pageList.Count  ? m_currPageIndex : m_currPageIndex + 1;
            StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Resets the controller before ending the step. isClickOperationArea is false when the end
        /// came from a mask click on the last page.
        /// </summary>
        protected virtual void OnOperationAreaClicked(bool isClickOperationArea)
        {
            if (GetUIController() != null)
            {
                GetUIController().Reset();
            }
            OnStepEnd(isClickOperationArea);
        }

        protected abstract void OnStepStart();

        protected abstract void OnStepEnd(bool isClickOperationArea);

        protected abstract UserGuideUIControllerBase GetUIController();
    }
}

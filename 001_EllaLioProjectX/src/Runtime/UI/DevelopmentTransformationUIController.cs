/*
 * Drives the transformation panel of the development feature from data that a task passes in.
 * After binding, it builds the controllers on the line and icon templates, hides both templates,
 * and starts the two hint panels closed. UpdateItemLines shows one pooled line per cost line.
 * GetLineCtrl creates missing lines from the template, and each new line's item clicks are
 * forwarded through EventOnItemClick. SlotCountInLine counts the slots on the line template once
 * and caches the count. The hint panels and the launch button change only through their state
 * controllers.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The transformation panel of the development feature: the chosen project, one line of
    /// material slots a cost line of the project, the other costs, the auto-fill and launch
    /// buttons, and the preview and result hint windows.
    /// </summary>
    public class DevelopmentTransformationUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./ProjectInfo/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_projectNameText;
        [AutoBind("./ProjectInfo/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_projectDescText;
        [AutoBind("./ItemLineGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemLineRoot;
        [AutoBind("./TemplateRoot/ItemLine", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemLineTemplate;
        [AutoBind("./TemplateRoot/CommonItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemIconTemplate;
        [AutoBind("./Cost/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_costText;
        [AutoBind("./AutoFillButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_autoFillButton;
        [AutoBind("./LaunchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_launchButton;
        [AutoBind("./LaunchButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_launchButtonStateCtrl;

        [AutoBind("./PreviewHintPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_previewHintStateCtrl;
        [AutoBind("./PreviewHintPanel/Detail/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_previewHintText;
        [AutoBind("./PreviewHintPanel/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_previewHintCloseButton;
        [AutoBind("./ResultHintPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_resultHintStateCtrl;
        [AutoBind("./ResultHintPanel/Detail/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_resultHintText;
        [AutoBind("./ResultHintPanel/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_resultHintCloseButton;

        public event Action<UIControllerBase> EventOnItemClick;

        public const string ItemStateEmpty = "Empty";
        public const string ItemStateFilled = "Filled";
        public const string ItemStateLock = "Lock";
        public const string ChooseStateShow = "Show";
        public const string ChooseStateClose = "Close";

        private readonly List<DevelopmentItemDisplayLineUIController> m_lineCtrlList = new List<DevelopmentItemDisplayLineUIController>();
        /// <summary>
        /// -1 means the slots have not been counted yet. A template with no slots caches 0, and 0
        /// is not below 0, so it is not counted again.
        /// </summary>
        private int m_slotCountInLine = -1;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The templates' controllers, which every line and icon copied from them holds.
            PrefabControllerCreater.CreateAllControllers(gameObject);
            // Copies made by Instantiate start inactive like the template, which is why
            // UpdateItemLines activates each line it uses.
            m_itemLineTemplate.SetActive(false);
            m_itemIconTemplate.SetActive(false);
            // Passing null as the info keeps the current hint text, so closing only changes the
            // state.
            m_previewHintCloseButton.onClick.AddListener(() => ShowPreviewHintPanel(false, null));
            m_resultHintCloseButton.onClick.AddListener(() => ShowResultHintPanel(false, null));
            m_previewHintStateCtrl.SetToUIStateExtra("Close", true, false);
            m_resultHintStateCtrl.SetToUIStateExtra("Close", true, false);
        }

        public UIProcess CreatePanelProcess(bool isShow, bool immediateComplete)
        {
            // The last argument lets the same state be replayed while it is already active, as in
            // the guide controller's process. immediateComplete is passed through unchanged.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? "Show" : "Close", immediateComplete, true));
        }

        /// <summary>
        /// The number of material slots every line holds (the line prefab's slot count).
        /// </summary>
        public int SlotCountInLine
        {
            get
            {
                if (m_slotCountInLine < 0)
                {
                    // Inactive children are counted too, since the template is hidden. For
                    // example, a template holding 4 slot controllers gives 4 on this and every
                    // later read.
                    m_slotCountInLine = m_itemLineTemplate.GetComponentsInChildren<DevelopmentSingleItemUIController>(true).Length;
                }
                return m_slotCountInLine;
            }
        }

        public void UpdateProjectInfo(string name, string desc, string costStr)
        {
            m_projectNameText.text = name;
            m_projectDescText.text = desc;
            m_costText.text = costStr;
        }

        /// <summary>
        /// One line a cost line (lines pooled, spare ones hidden). Each info array holds one entry
        /// a slot of the line.
        /// </summary>
        public void UpdateItemLines(List<string> descList, List<DevelopmentCostItemList> lineInfoList,
            List<DevelopmentTransformationUITask.ItemDisplayInfo[]> itemInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < lineInfoList.Count; i++)
            {
                DevelopmentItemDisplayLineUIController lineCtrl = GetLineCtrl(i);
                lineCtrl.gameObject.SetActive(true);
                lineCtrl.UpdateViewOnItemLine(descList[i], lineInfoList[i], itemInfoList[i], resDict);
            }
            for (int i = lineInfoList.Count; i < m_lineCtrlList.Count; i++)
            {
                m_lineCtrlList[i].gameObject.SetActive(false);
            }
        }

        public void UpdateItemLinesChooseState(List<DevelopmentTransformationUITask.ItemDisplayInfo[]> itemInfoList)
        {
            // The loop stops at the shorter of the two counts. Extra info entries are ignored, and
            // lines without an entry keep their current choose state.
            for (int i = 0; i < itemInfoList.Count && i < m_lineCtrlList.Count; i++)
            {
                m_lineCtrlList[i].UpdateItemLineChooseState(itemInfoList[i]);
            }
        }

        public void SetLaunchButtonState(bool isReady)
        {
            // A ready state maps to "Normal", and any other state maps to "Gray".
            m_launchButtonStateCtrl.SetToUIStateExtra(isReady ? "Normal" : "Gray", false, true);
        }

        public void ShowPreviewHintPanel(bool isShow, string info)
        {
            // A null info keeps the previous text, so a caller can reopen or close the panel
            // without resending it.
            if (info != null)
            {
                m_previewHintText.text = info;
            }
            m_previewHintStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", false, true);
        }

        public void ShowResultHintPanel(bool isShow, string info)
        {
            if (info != null)
            {
                m_resultHintText.text = info;
            }
            m_resultHintStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", false, true);
        }

        private DevelopmentItemDisplayLineUIController GetLineCtrl(int index)
        {
            while (m_lineCtrlList.Count <= index)
            {
                // The pool grows until the index exists. With 2 pooled lines and index 4, three
                // lines are made, at indices 2, 3 and 4. worldPositionStays is false, so each line
                // is laid out by the root instead of keeping the template's world position.
                GameObject lineGo = UnityEngine.Object.Instantiate(m_itemLineTemplate, m_itemLineRoot, false);
                // The line's own controllers must exist before GetComponent looks up the line
                // controller.
                PrefabControllerCreater.CreateAllControllers(lineGo);
                DevelopmentItemDisplayLineUIController lineCtrl = lineGo.GetComponent<DevelopmentItemDisplayLineUIController>();
                // m_lineCtrlList.Count, read before the Add, equals the new line's index in the
                // pool.
                lineCtrl.Init(m_itemIconTemplate, m_lineCtrlList.Count);
                // The handler is added only when a line is created, so a reused line never gets a
                // second subscription.
                lineCtrl.EventOnItemClick += OnItemClick;
                m_lineCtrlList.Add(lineCtrl);
            }
            return m_lineCtrlList[index];
        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            // Passes the clicked controller on unchanged; when nothing is subscribed, the click is
            // dropped.
            if (EventOnItemClick != null)
            {
                EventOnItemClick(ctrl);
            }
        }
    }
}

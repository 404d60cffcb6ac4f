/*
 * Drives one entry in a list of guild production lines, choosing one of five visual states for it
 * and filling in its line name, level, product, count and progress. A caller hooks the button with
 * Init, then passes a line (or null for an empty slot) and a resource dictionary to
 * UpdateItemInfo. Both UpdateItemInfo and Update route through UpdateItemViewInfo, which sets
 * m_isProducing. While that flag is true, Update refreshes the progress from server time and
 * raises EventOnItemProduceCompleted when the line finishes. Clicks are forwarded through
 * EventOnItemClick with the current line and the icon's item index.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProduceQueueItemUIController : UIControllerBase
    {
        public event Action<GuildProductionLineInfo, int> EventOnItemClick;
        public event Action<GuildProductionLineInfo> EventOnItemProduceCompleted;

        /// <summary>
        /// Values passed to SetToUIStateExtra to pick a visual state; the constant names differ
        /// from the state strings, so ProduceMode selects "Normal" and LostMode selects "Loss".
        /// </summary>
        protected const string IdleMode = "Free";
        protected const string LockMode = "Lock";
        protected const string ProduceMode = "Normal";
        protected const string CompleteMode = "Complete";
        protected const string LostMode = "Loss";

        protected GuildProductionLineInfo m_currProduceLine;
        /// <summary>
        /// Set only by UpdateItemViewInfo and the null branch of UpdateItemInfo; it gates the
        /// per-frame work in Update.
        /// </summary>
        protected bool m_isProducing;
        /// <summary>
        /// Fraction shown on the bar, forced to 1 once a line is complete.
        /// </summary>
        protected float m_completeProgress;

        /// <summary>
        /// Created in OnBindFiledsCompleted from the container prefab rather than bound by path.
        /// </summary>
        public CommonItemIconUIController m_commonItemCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;
        [AutoBind("./ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ClickImage;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemUIStartCtrl;

        [AutoBind("./ProgressBarGroup/ProgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBarImage;
        [AutoBind("./ProgressBarGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;

        [AutoBind("./ShipInfoGroup/FactoryNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FactoryNameText;
        [AutoBind("./ShipInfoGroup/ProduceNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProduceNameText;
        [AutoBind("./ShipInfoGroup/LevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LevelText;
        [AutoBind("./ShipInfoGroup/CountTitleText/CountNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CountNumberText;

        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;

        [AutoBind("./ProgressBarGroup/BarNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CompleteProcessText;

        public GuildProductionLineInfo CurrProduceLine
        {
            get
            {
                return m_currProduceLine;
            }
        }

        public float CompleteProgress
        {
            get
            {
                return m_completeProgress;
            }
        }

        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            // The icon prefab is instantiated under CommonItemDummy, and SetParent with false
            // keeps its local layout instead of its world position.
            UnityEngine.Object prefab = GetAssetInContainer("CommonItemUIPrefab");
            GameObject itemGo = UnityEngine.Object.Instantiate(prefab) as GameObject;
            itemGo.transform.SetParent(CommonItemDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemGo);
            // The controller is read only after CreateAllControllers has run on the new object.
            m_commonItemCtrl = itemGo.GetComponent<CommonItemIconUIController>();
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void Update()
        {
            if (m_isProducing)
            {
                DateTime nowTime = PlayerCtx.GetCurrServerTime();
                UpdateItemViewInfo(nowTime);
                // UpdateItemViewInfo has just run. On the frame a line finishes, it switches to
                // CompleteMode and clears m_isProducing, this check then raises the event, and
                // later frames skip this block. The event therefore fires once per transition from
                // producing to completed.
                if ((m_currProduceLine.m_reportId == 0) && m_currProduceLine.IsProduceCompleted(nowTime))
                {
                    if (EventOnItemProduceCompleted != null)
                    {
                        EventOnItemProduceCompleted(m_currProduceLine);
                    }
                }
            }
        }

        /// <summary>
        /// A null line marks a slot with no production line yet: it shows the Lock state and the
        /// "new line" string, and UpdateItemViewInfo is not called.
        /// </summary>
        public void UpdateItemInfo(GuildProductionLineInfo produceLine, Dictionary<string, UnityEngine.Object> m_resDict)
        {
            m_currProduceLine = produceLine;
            if (produceLine == null)
            {
                m_isProducing = false;
                FactoryNameText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildNewProduceLine);
                ItemUIStartCtrl.SetToUIStateExtra(LockMode);
            }
            else
            {
                DateTime nowTime = PlayerCtx.GetCurrServerTime();
                UpdateItemViewInfo(nowTime);
                if (produceLine.m_reportId == 0)
                {
                    // Product name, count and icon are filled only for a running or finished line.
                    // An idle line keeps whatever product texts the item already had.
                    if (produceLine.IsInProduce(nowTime) || produceLine.IsProduceCompleted(nowTime))
                    {
                        // The template id selects the product category, product id and count that
                        // drive the name, number and icon below.
                        EllaLio.ConfigData.ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(produceLine.m_productionTempleteId);
                        ProduceNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(templeteInfo.ProduceCategory, templeteInfo.ProductId));
                        CountNumberText.text = templeteInfo.ProductCount.ToString();
                        object itemInfo = ClientStoreItemBaseHelper.GetItemConfigData(templeteInfo.ProduceCategory, templeteInfo.ProductId);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(templeteInfo.ProduceCategory, itemInfo, false, false, m_commonItemCtrl, m_resDict);
                        
                    }
                    FactoryNameText.text = GuildUIHelper.GetGuildProductionLineName(produceLine.m_solarSystemId);
                    LevelText.text = "Lv." + produceLine.m_lineLevel.ToString();
                }
                else
                {
                    FactoryNameText.text = GuildUIHelper.GetGuildProductionLineName(produceLine.m_solarSystemId);
                    LevelText.text = "Lv." + produceLine.m_lineLevel.ToString();
                }
            }
        }
        
        /// <summary>
        /// Each call adds another listener, so it should run once per item or a click raises
        /// EventOnItemClick more than once.
        /// </summary>
        public void Init()
        {
            ItemButton.onClick.AddListener(OnItemClick);
        }

        /// <summary>
        /// Picks the state in priority order: producing, completed, then idle. If none of the three
        /// matches, the state and m_isProducing are left as they were.
        /// </summary>
        protected void UpdateItemViewInfo(DateTime currTime)
        {
            if ((m_currProduceLine != null) && (m_currProduceLine.m_reportId == 0))
            {
                if (m_currProduceLine.IsInProduce(currTime))
                {
                    m_isProducing = true;
                    ItemUIStartCtrl.SetToUIStateExtra(ProduceMode);
                    TimeSpan restTime = m_currProduceLine.GetProductionRestTime(currTime);
                    // The same progress value drives both the bar fill and the percentage text.
                    m_completeProgress = CommonUIUtil.GetProduceProcess(m_currProduceLine.m_startTime, m_currProduceLine.m_endTime, m_currProduceLine.m_speedUpReduceTime);
                    ProgressBarImage.fillAmount = m_completeProgress;
                    CompleteProcessText.text = StringFormatUtil.ConvertFloatToPercentageString(m_completeProgress);
                    TimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);
                }
                else if (m_currProduceLine.IsProduceCompleted(currTime))
                {
                    m_isProducing = false;
                    ItemUIStartCtrl.SetToUIStateExtra(CompleteMode);
                    // A finished line always shows a full bar and a zeroed timer, whatever the
                    // clock says.
                    m_completeProgress = 1;
                    ProgressBarImage.fillAmount = m_completeProgress;
                    CompleteProcessText.text = StringFormatUtil.ConvertFloatToPercentageString(m_completeProgress);
                    TimeText.text = "00:00:00";
                }
                else if (m_currProduceLine.IsIdle())
                {
                    m_isProducing = false;
                    ItemUIStartCtrl.SetToUIStateExtra(IdleMode);
                }
            }
            else
            {
                // Reached for a null line or a nonzero m_reportId. UpdateItemInfo's own null
                // branch never gets here, because it sets Lock instead.
                m_isProducing = false;
                ItemUIStartCtrl.SetToUIStateExtra(LostMode);
            }
        }

        public void SetSelecteState(bool isSelected)
        {
            // ClickImage serves as the selection highlight.
            ClickImage.SetActive(isSelected);
        }

        protected void OnItemClick()
        {
            if (EventOnItemClick != null)
            {
                // m_currProduceLine can be null here for an empty slot, so handlers must accept a
                // null line.
                EventOnItemClick(m_currProduceLine, m_commonItemCtrl.GetItemIndex());
            }
        }
    }
}

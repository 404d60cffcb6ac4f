/*
 * Drives one slot of a production queue view for a single production line. After field binding it
 * instantiates a shared item-icon prefab under a placeholder object. UpdateItemInfo assigns the
 * line and fills name, count and icon. While the line is producing, Update polls server time every
 * frame to refresh the progress bar and remaining time. It raises EventOnItemProduceCompleted once
 * the line finishes, and Init must be called before clicks reach EventOnItemClick.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceQueueItemUIController : UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            UnityEngine.Object original = base.GetAssetInContainer("CommonItemUIPrefab");
            GameObject go = UnityEngine.Object.Instantiate(original) as GameObject;
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // placeholder instead of preserving its world placement.
            go.transform.SetParent(this.CommonItemDummy.transform, false);
            // Controllers are created on the new instance first so that GetComponent below finds
            // the icon controller.
            PrefabControllerCreater.CreateAllControllers(go);
            this.m_commonItemCtrl = go.GetComponent<CommonItemIconUIController>();
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void Update()
        {
            if (this.m_isProducing)
            {
                DateTime currServerTime = this.PlayerCtx.GetCurrServerTime();
                this.UpdateItemViewInfo(currServerTime);
                // UpdateItemViewInfo has just cleared m_isProducing if the line completed, so
                // later frames skip this block. The event therefore fires on the single frame
                // where completion is first seen.
                if (this.m_currProduceLine.IsProductionComplete(currServerTime) && this.EventOnItemProduceCompleted != null)
                {
                    this.EventOnItemProduceCompleted(this.m_currProduceLine);
                }
            }
        }

        public void UpdateItemInfo(LBProductionLine produceLine, Dictionary<string, UnityEngine.Object> m_resDict)
        {
            // A null line switches the slot to the Lock state and stops per-frame polling.
            // m_currProduceLine is not reset, so CurrProduceLine still returns the previous line.
            if (produceLine == null)
            {
                this.m_isProducing = false;
                this.ItemUIStartCtrl.SetToUIStateExtra("Lock", false, true, null);
                return;
            }
            this.m_currProduceLine = produceLine;
            DateTime currServerTime = this.PlayerCtx.GetCurrServerTime();
            // Sets the visual state and the m_isProducing flag that Update depends on.
            this.UpdateItemViewInfo(currServerTime);
            // Name, count and icon are only written for producing or completed lines. An idle line
            // shows the Free state but keeps whatever text was set before.
            if (produceLine.IsProducting(currServerTime) || produceLine.IsProductionComplete(currServerTime))
            {
                ConfigDataProduceBlueprintInfo configDataProduceBlueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(produceLine.GetBlueprintId());
                this.NameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(configDataProduceBlueprintInfo.ProductType, configDataProduceBlueprintInfo.ProductId));
                Text countNumberText = this.CountNumberText;
                // Total output is the number of blueprints queued times the products per
                // blueprint. For example, 3 blueprints yielding 5 each show 15.
                int productCount = produceLine.GetBlueprintCount() * configDataProduceBlueprintInfo.ProductCount;
                countNumberText.text = productCount.ToString();
                object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(configDataProduceBlueprintInfo.ProductType, configDataProduceBlueprintInfo.ProductId);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(configDataProduceBlueprintInfo.ProductType, itemConfigData, false, false, this.m_commonItemCtrl, m_resDict, -1, false);
            }
        }

        public void Init()
        {
            this.ItemButton.onClick.AddListener(new UnityAction(this.OnItemClick));
        }

        /// <summary>
        /// The states are checked in a fixed order: producing, then complete, then idle. The first
        /// match sets the UI state and m_isProducing. If none match, or no line is assigned,
        /// nothing changes.
        /// </summary>
        protected void UpdateItemViewInfo(DateTime currTime)
        {
            if (this.m_currProduceLine != null)
            {
                if (this.m_currProduceLine.IsProducting(currTime))
                {
                    this.m_isProducing = true;
                    this.ItemUIStartCtrl.SetToUIStateExtra("Normal", false, true, null);
                    // The remaining time is measured against the server time passed in, so it
                    // matches what the progress check used.
                    TimeSpan leftTime = this.m_currProduceLine.GetEndTime() - currTime;
                    this.m_completeProgress = CommonUIUtil.GetProduceProcess(this.m_currProduceLine.GetStartTime(), this.m_currProduceLine.GetEndTime(), 0);
                    this.ProgressBarImage.fillAmount = this.m_completeProgress;
                    this.TimeText.text = StringFormatUtil.ConvertTimpSpanToString(leftTime);
                    return;
                }
                if (this.m_currProduceLine.IsProductionComplete(currTime))
                {
                    this.m_isProducing = false;
                    this.ItemUIStartCtrl.SetToUIStateExtra("Complete", false, true, null);
                    // A finished line is pinned at full progress and a zero timer rather than
                    // computed from its times.
                    this.m_completeProgress = 1f;
                    this.ProgressBarImage.fillAmount = this.m_completeProgress;
                    this.TimeText.text = "00:00:00";
                    return;
                }
                if (this.m_currProduceLine.IsIdle())
                {
                    this.m_isProducing = false;
                    this.ItemUIStartCtrl.SetToUIStateExtra("Free", false, true, null);
                }
            }
        }

        public void SetSelecteState(bool isSelected)
        {
            this.ClickImage.SetActive(isSelected);
        }

        protected void OnItemClick()
        {
            if (this.EventOnItemClick != null)
            {
                // Passes the icon controller's item index along with the line, so handlers can
                // tell slots apart.
                this.EventOnItemClick(this.m_currProduceLine, this.m_commonItemCtrl.GetItemIndex());
            }
        }

        public event Action<LBProductionLine, int> EventOnItemClick;

        public event Action<LBProductionLine> EventOnItemProduceCompleted;

        public LBProductionLine CurrProduceLine
        {
            get
            {
                return this.m_currProduceLine;
            }
        }

        public float CompleteProgress
        {
            get
            {
                return this.m_completeProgress;
            }
        }

        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// These values name states of ItemUIStartCtrl. The methods above pass the same strings as
        /// literals.
        /// </summary>
        protected const string IdleMode = "Free";

        protected const string LockMode = "Lock";

        protected const string ProduceMode = "Normal";

        protected const string CompleteMode = "Complete";

        /// <summary>
        /// Shared by Update, UpdateItemInfo and the click handler. It is only replaced with a
        /// non-null line.
        /// </summary>
        protected LBProductionLine m_currProduceLine;

        /// <summary>
        /// Gates Update's polling. It is true only after a state refresh found the line producing.
        /// </summary>
        protected bool m_isProducing;

        /// <summary>
        /// Stores the last computed bar fill, kept so CompleteProgress can report it.
        /// </summary>
        protected float m_completeProgress;

        /// <summary>
        /// Assigned in OnBindFiledsCompleted from the instantiated icon prefab.
        /// </summary>
        public CommonItemIconUIController m_commonItemCtrl;

        /// <summary>
        /// The path is relative to this object. "./" binds the button and the state controller on
        /// the slot's own root.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;

        /// <summary>
        /// Shown or hidden by SetSelecteState to mark the selected slot.
        /// </summary>
        [AutoBind("./ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ClickImage;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemUIStartCtrl;

        [AutoBind("./ProgressBarGroup/ProgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBarImage;

        [AutoBind("./ProgressBarGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;

        [AutoBind("./ShipInfoGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./ShipInfoGroup/CountTitleText/CountNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CountNumberText;

        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;
    }
}

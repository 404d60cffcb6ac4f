/*
 * Drives one row of a hangar list where the player tops up a flag ship's energy with a slider and
 * an add button. OnBindFiledsCompleted creates the ship and fuel-icon child prefabs and fetches
 * the scroll item controller, so it must run before Init, which wires the slider and button
 * listeners. UpdateGuildHangarListItem chooses the row state from the ship data and sets
 * m_isShowFuelCount, the flag that lets the slider, button and display handlers act. Slider moves
 * are reported through EventOnFuelValueChanged, the owner can push a change back with
 * SetFlagShipFuelChangeCount, and UpdateFuelValue redraws the current, pending and maximum fuel
 * figures.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 沙盒补充战旗能量 战旗item
    /// </summary>
    public sealed class GuildFlagShipHangarShipSupplementFuelItemUIContoller : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Names looked up in the controller's asset container when the two child prefabs are
        /// instantiated in OnBindFiledsCompleted.
        /// </summary>
        private string m_shipAssetName = "ShipItem";
        private string m_fuelAssetName = "Fuel";
        /// <summary>
        /// Static, so one string is shared by every row, and each row rewrites it from the string
        /// table when its binding completes.
        /// </summary>
        private static string m_fuelChangeFormatStr;

        // 战旗显示的状态
        private bool m_isShowFuelCount = false;

        /// <summary>
        /// Cached by UpdateGuildHangarListItem; the slider and display methods read these only
        /// while m_isShowFuelCount is true.
        /// </summary>
        private IStaticFlagShipDataContainer m_shipInfo;
        private ConfigDataFlagShipRelativeData m_shipConfig;

        // 战旗能量value改变事件
        public event Action<int, GuildFlagShipHangarShipSupplementFuelItemUIContoller> EventOnFuelValueChanged;

        // 战旗能量补充按钮点击事件
        public event Action<int, GuildFlagShipHangarShipSupplementFuelItemUIContoller> EventOnAddButtonClickChanged;

        [AutoBind("./ItemSimpleInfoUIDummy")]
        public RectTransform ItemSimpleInfoUIDummy;
        [AutoBind("./FuelInfo/FuelNameText")]
        public Text FuelNameText;
        [AutoBind("./FuelInfo/FuelStoreNumberText")]
        public CommonUIStateController FuelStoreNumberStateCtrl;
        [AutoBind("./FuelInfo/FuelStoreNumberText")]
        public Text ShipFuelStoreNumberText;
        [AutoBind("./FuelInfo/ProgressBar/FuelNumberText")]
        public Text FuelNumberText;
        [AutoBind("./FuelInfo/Slider")]
        public Slider Slider;
        [AutoBind("./AddButton")]
        public ButtonEx AddButton;
        [AutoBind("./ItemDummy")]
        public RectTransform ItemDummy;
        [AutoBind("./GuilgHangarShipListItemDummy")]
        public RectTransform ShipDummy;
        /// <summary>
        /// These three are not AutoBind targets; OnBindFiledsCompleted assigns them.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        public GuildFlagShipHangarShipListItemUIController m_shipItemCtrl;
        public CommonItemIconUIController m_fuelItemCtrl;
        [AutoBind("./")]
        public CommonUIStateController StateCtrl;

        /// <summary>
        /// State names handed to the UI state controllers; each must match a state defined on the
        /// prefab.
        /// </summary>
        private const string StateNormal = "Normal";
        private const string StateEmpty = "Empty";
        private const string StateDestroyed = "Destroy";
        private const string StateLeave = "Leave";
        private const string StateUnpack = "UnPacking";
        private const string StateRed = "Red";
        private const string StateGreen = "Green";

        /// <summary>
        /// 战旗列表item更新
        /// </summary>
        public void UpdateGuildHangarListItem(IStaticFlagShipDataContainer ship, int unlockSlotCount, int buildingLevel, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Cleared first so the handlers stay inert for empty, destroyed, deployed or unpacking
            // rows; only the ready branch sets it again.
            m_isShowFuelCount = false;
            // 1. 判断是否有船
            if (ship == null || GetItemIndex() >= unlockSlotCount)
            {
                // 没有船
                StateCtrl.SetToUIStateExtra(StateEmpty);
                // A slot whose index is at or past unlockSlotCount is shown as Empty even when a
                // ship is passed, and nothing else on the row is updated.
                return;
            }
            m_shipInfo = ship;
            m_shipConfig = m_shipInfo.GetConfRelativeData();
            // 2. 判断船是否被摧毁
            var uiStateName = StateNormal;
            // The checks run in priority order: destroyed wins over deployed, which wins over
            // unpacking, and only a ship passing all three gets editable fuel.
            if (m_shipInfo.IsFlagShipDestroyed())
            {
                uiStateName = StateDestroyed;
            }
            // 3. 判断是否出战
            else if (m_shipInfo.GetShipState() == ShipState.InSpaceWithPlayer)
            {
                uiStateName = StateLeave;
            }
            // 4. 判断是否在解绑中
            else
            {
                var unpackTimeStamp = m_shipInfo.GetUnpackTime();
                var currServerTime = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetCurrServerTime();
                // Still unpacking while the unpack time plus the configured prepare seconds lies
                // in the future; unpacked at T with 300 seconds prepare time, at server time T+180
                // the deadline T+300 is later, so the row shows UnPacking.
                if (unpackTimeStamp.AddSeconds(m_shipConfig.UnpackPrepareTime) > currServerTime)
                {
                    uiStateName = StateUnpack;
                }
                else
                {
                    m_isShowFuelCount = true;
                }
            }
            // The range runs from zero to the ship's energy store size; Unity's Slider clamps any
            // value written later into this range.
            Slider.maxValue = m_shipConfig.EnergyPackageStoreSize;
            Slider.minValue = 0;
            StateCtrl.SetToUIStateExtra(uiStateName);
            // The child ship item gets this row's slot index before it is refreshed.
            m_shipItemCtrl.SetItemIndex(GetItemIndex());
            m_shipItemCtrl.UpdateGuildFlagShipHangarShipListItemInfo(ship, dynamicResCacheDict, unlockSlotCount, buildingLevel, false);
            var fuelItemCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(m_shipConfig.EnergyPackageItemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, fuelItemCfg, false, false, m_fuelItemCtrl, dynamicResCacheDict);
            FuelNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(fuelItemCfg.NameStrKey);
            // Does nothing unless the ship was found ready for fuel above.
            UpdateFuelValue();
        }

        /// <summary>
        /// 滑动条逻辑
        /// </summary>
        public void SetFlagShipFuelChangeCount(int changeCount)
        {
            if (m_isShowFuelCount)
            {
                // The slider holds the target total, current fuel plus the requested change; fuel
                // 40 and change 15 sets 55. Writing a different value raises onValueChanged, which
                // runs OnValueChanged and so EventOnFuelValueChanged.
                Slider.value = (int)m_shipInfo.GetCurrShipFuel() + changeCount;
            }
        }

        #region 滚动滑动器初始化等
        /// <summary>
        /// 外界传数据过来
        /// </summary>
        public void Init(bool isCareClick = true)
        {
            // Uses m_scrollCtrl and m_shipItemCtrl set in OnBindFiledsCompleted, so Init must come
            // after binding; OnUnPackingEnd is passed to the ship item as a callback.
            m_scrollCtrl.Init(this, isCareClick);
            m_shipItemCtrl.Init(false, OnUnPackingEnd);
            // Each call adds these listeners again.
            Slider.onValueChanged.AddListener(OnValueChanged);
            AddButton.onClick.AddListener(OnAddButtonClick);
        }


        /// <summary>
        /// 注册Item 点击事件
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        /// <summary>
        /// Double clicks are not handled by this row.
        /// </summary>
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        /// <summary>
        /// 取消注册Item 点击事件
        /// </summary>
        /// <param name="action"></param>
        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        /// <summary>
        /// 注册Item  填充事件
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        /// <summary>
        /// 取消注册Item 填充事件
        /// </summary>
        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// Get item索引
        /// </summary>
        public int GetItemIndex()
        {
            // The index lives on the scroll item controller; UpdateGuildHangarListItem compares it
            // with unlockSlotCount to tell locked slots apart.
            return m_scrollCtrl.ItemIndex;
        }

        /// <summary>
        /// Set item索引
        /// </summary>
        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }
        #endregion

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // 加载总飞船的prefab文件
            var ship = GetAssetInContainer<GameObject>(m_shipAssetName);
            // Each child prefab is instantiated, gets its controllers created, then is parented
            // with worldPositionStays false so it takes the dummy's local layout.
            var temp = UnityEngine.Object.Instantiate(ship);
            PrefabControllerCreater.CreateAllControllers(temp);
            temp.transform.SetParent(ShipDummy, false);
            m_shipItemCtrl = temp.GetComponent<GuildFlagShipHangarShipListItemUIController>();
            // 加载战旗充能对象的perfab文件
            var fuel = GetAssetInContainer<GameObject>(m_fuelAssetName);
            var fuelTemp = UnityEngine.Object.Instantiate(fuel);
            PrefabControllerCreater.CreateAllControllers(fuelTemp);
            fuelTemp.transform.SetParent(ItemDummy, false);
            m_fuelItemCtrl = fuelTemp.GetComponent<CommonItemIconUIController>();
            m_scrollCtrl = GetComponent<ScrollItemBaseUIController>();
            // The format takes three arguments: current fuel, sign text and change amount.
            m_fuelChangeFormatStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarFuelStoreValueFormatString);
        }

        /// <summary>
        /// 解绑结束 重置显示ui
        /// </summary>
        void OnUnPackingEnd(UIControllerBase ctrl)
        {
            // Callback given to the ship item in Init; it switches the row straight to Normal and
            // enables fuel editing without a full refresh.
            m_isShowFuelCount = true;
            StateCtrl.SetToUIStateExtra(StateNormal);
            // A change of zero puts the slider back on the ship's current fuel.
            SetFlagShipFuelChangeCount(0);
        }

        /// <summary>
        /// 数值变化
        /// </summary>
        /// <param name="currCount"></param>
        void OnValueChanged(float currCount)
        {
            // Slider moves on rows that cannot take fuel are ignored and not reported.
            if (!m_isShowFuelCount)
            {
                return;
            }
            if (EventOnFuelValueChanged != null)
            {
                // Reports the slider's target total, truncated to int, not the difference from
                // current fuel.
                EventOnFuelValueChanged((int)currCount, this);
            }
        }

        /// <summary>
        /// 充能button 点击逻辑
        /// </summary>
        void OnAddButtonClick()
        {
            if (!m_isShowFuelCount)
            {
                return;
            }
            if (EventOnAddButtonClickChanged != null)
            {
                // Passes the slider's target total as well, not the amount to add.
                EventOnAddButtonClickChanged((int)Slider.value, this);
            }
        }

        /// <summary>
        /// 更新战旗UI显示
        /// </summary>
        public void UpdateFuelValue()
        {
            if (!m_isShowFuelCount)
            {
                return;
            }
            var currShipFuel = (int)m_shipInfo.GetCurrShipFuel();
            var sliderValue = (int)Slider.value;
            // Positive means fuel to add; negative means the slider sits below the current fuel.
            var changeVal = sliderValue - currShipFuel;
            if (changeVal == 0)
            {
                FuelStoreNumberStateCtrl.SetToUIStateExtra(StateNormal, false, true);
                ShipFuelStoreNumberText.text = currShipFuel.ToString();
            }
            else if (changeVal > 0)
            {
                FuelStoreNumberStateCtrl.SetToUIStateExtra(StateGreen, false, true);
                // Fuel 40 with the slider at 55 gives a change of 15, shown green with the "+"
                // sign supplied explicitly.
                ShipFuelStoreNumberText.text = string.Format(m_fuelChangeFormatStr, currShipFuel , "+", changeVal);
            }
            else
            {
                FuelStoreNumberStateCtrl.SetToUIStateExtra(StateRed, false, true);
                // A negative number formats with its own minus, so the sign argument is empty;
                // fuel 40 with the slider at 30 shows -10 in red.
                ShipFuelStoreNumberText.text = string.Format(m_fuelChangeFormatStr, currShipFuel, string.Empty, changeVal);
            }
            // Shows the target over the capacity, for example "55/100".
            FuelNumberText.text = string.Format("{0}/{1}", sliderValue, m_shipConfig.EnergyPackageStoreSize);
            // The add button is hidden once the slider sits at full capacity, such as 100 of 100,
            // and shown at any other value.
            UnityUtil.SetGameObjectActive(AddButton.gameObject, sliderValue != m_shipConfig.EnergyPackageStoreSize);
        }
    }
}

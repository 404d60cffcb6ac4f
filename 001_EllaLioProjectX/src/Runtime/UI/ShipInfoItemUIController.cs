/*
 * Fills one row of a scrolling ship list with a ship's hangar icon, DPS, HP, speed, range, three
 * high-slot weapon groups and action buttons. After binding, it finds the row's scroll-item
 * controller and places a fresh copy of the hangar icon prefab under ShipIconDummy. Init then
 * sends scroll clicks to this item's own click event and initialises the icon. InitShipInfo fills
 * in the data and picks which buttons to show based on whether the ship is destroyed.
 * SetTradeButtonActive reads that destroyed flag, so it should run after InitShipInfo for the same
 * ship. The item index and fill events are stored on or passed to the scroll controller.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{

    public class ShipInfoItemUIController : UIControllerBase, IClickableScrollItem
    {
        //事件接口
        protected event Action<UIControllerBase> EventOnItemClick;

        /// <summary>
        /// Static state names that can be passed as stateName to ShowShipStrikeErrorState.
        /// </summary>
        public static string ErrorState_Hide = "Hide";
        public static string ErrorState_Show = "Show";
        /// <summary>
        /// Taken from this same GameObject in OnBindFiledsCompleted. It stays null until then, and
        /// index, click and fill handling all depend on it.
        /// </summary>
        public ScrollItemBaseUIController ScrollCtrl;
        protected HangarShipListItemUIController m_shipItemCtrl;
        /// <summary>
        /// Set by InitShipInfo and read by SetTradeButtonActive, so a destroyed ship keeps its
        /// trade button hidden.
        /// </summary>
        private bool m_isShipDestoryed;

        private List<SlotGroupInfoUIController> m_slotGroupUICtrlList =
            new List<SlotGroupInfoUIController>();

        [AutoBind("./ShipStrikeErrorRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipStrikeErrorStateCtrl;
        
        [AutoBind("./ShipStrikeErrorRoot/ErrorText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipStrikeErrorText;

        [AutoBind("./ShipIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipIconDummy;

        [AutoBind("./ToggleFrameImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ToggleImage;

        [AutoBind("./HighSlot1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HighSlot1;

        [AutoBind("./HighSlot2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HighSlot2;

        [AutoBind("./HighSlot3", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HighSlot3;

        [AutoBind("./DPS/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DPSValueText;

        [AutoBind("./HP/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HPValueText;

        [AutoBind("./Speed/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SpeedValueText;

        [AutoBind("./Range/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RangeValueText;

        [AutoBind("./ButtonGroup/AssembleButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AssembleButton;

        [AutoBind("./ButtonGroup/AutoReloadAmmoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AutoReloadAmmoButton;

        [AutoBind("./ButtonGroup/TradeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TradeButton;

        [AutoBind("./ButtonGroup/DisposeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DisposeButton;

        private List<SlotGroupInfoUIController> SlotGroupUICtrlList
        {
            get
            {
                // The list is built on first access from HighSlot1 to HighSlot3, so group index 0
                // to 2 maps to those slots in order. Once it is filled it is never rebuilt, even
                // if GetComponent added a null entry.
                if (m_slotGroupUICtrlList.Count == 0)
                {
                    var highSlotList = new List<GameObject>(){
                        HighSlot1,
                        HighSlot2,
                        HighSlot3};
                    foreach (var slotGo in highSlotList)
                    {
                        var ctrl = slotGo.GetComponent<SlotGroupInfoUIController>();
                        m_slotGroupUICtrlList.Add(ctrl);
                    }
                }
                return m_slotGroupUICtrlList;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before base.OnBindFiledsCompleted runs, so the flag is already true during that
            // call.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // 仅仅只是左侧面板滚动视图绑定
            ScrollCtrl = this.gameObject.GetComponent<ScrollItemBaseUIController>();

            // 元件的绑定物进行调整

            var shipIconObj = GetAssetInContainer<GameObject>("HangarShipListItem");
            // Each row gets its own copy of the container asset. Its controllers are created
            // before it is parented and before its HangarShipListItemUIController is looked up.
            var shipIconInsObj = GameObject.Instantiate(shipIconObj);
            {
                PrefabControllerCreater.CreateAllControllers(shipIconInsObj);
            }
            // Passing false means the icon keeps its local layout under the dummy instead of its
            // world position.
            shipIconInsObj.transform.SetParent(ShipIconDummy.transform, false);
            shipIconInsObj.SetActive(true);
            m_shipItemCtrl = shipIconInsObj.GetComponent<HangarShipListItemUIController>();
        }

        public void InitShipInfo(int idx, ILBStaticPlayerShip ship, Dictionary<string, UnityEngine.Object> resDict)
        {
            SetItemIndex(idx);
            // Any destroy state other than None counts as destroyed.
            m_isShipDestoryed = ship.GetLBStaticBasicCtx().GetShipDestroyState() != ShipDestroyState.None;
            // The ship must actually be an LBStaticPlayerShipClient. Otherwise shipClient is null
            // and the next call throws.
            var shipClient = ship as LBStaticPlayerShipClient;
            var shipRes = shipClient.GetLBResouce();
            
            // 装配舰船形象
            m_shipItemCtrl.SetModeByShipHangarInfo(ship, resDict, 0, false, true);

            //计算舰船DPS
            var shipTotalDps = shipClient.GetLBStaticBasicCtx().GetShipTotalDPSValue();
            // DPS and HP are shown with plain ToString. Speed and range below are formatted
            // through CommonPropertyUtil using a fixed property id.
            DPSValueText.text = shipTotalDps.ToString();

            //计算舰船等效HP
            var shipHp = shipClient.GetLBStaticBasicCtx().GetShipEquivalentHPMaxValue();
            HPValueText.text = shipHp.ToString();

            //取出舰船最大速度
            var shipSpeed = shipClient.GetLBStaticBasicCtx().GetShipMaxSpeed();
            SpeedValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrById(221, shipSpeed);

            //获取最大火力距离
            var weaponFireRange = shipClient.GetLBWeaponEquip().CalcAllWeaponFireRangeMax();
            RangeValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrById(491, weaponFireRange);
            //装配炮位和武器 只取前面的高槽武器
            const int slotGroupNum = 3; //UI控件中格子个数
            for (var gidx = 0; gidx < slotGroupNum; gidx++)
            {
                var groupSlot = shipClient.GetLBWeaponEquip()
                              .GetHighSlotGroup(gidx);
                // Group gidx from the weapon equipment goes into UI slot gidx.
                SlotGroupUICtrlList[gidx].InitSlotGroupInfo(groupSlot, shipRes, resDict);
            }

            // 已经被摧毁的舰船不允许执行集结换装补弹等操作
            if (m_isShipDestoryed)
            {
                // For a destroyed ship only Dispose stays visible, and Trade is also hidden here.
                UnityUtil.SetGameObjectActive(DisposeButton.gameObject, true);
                UnityUtil.SetGameObjectActive(AutoReloadAmmoButton.gameObject, false);
                UnityUtil.SetGameObjectActive(TradeButton.gameObject, false);
                UnityUtil.SetGameObjectActive(AssembleButton.gameObject, false);
            }
            else
            {
                // 判断是否存在可装填的弹药，如果有的话显示装填按钮
                ship.GetLBWeaponEquipSetupEnv().CalcAutoReloadAmmoUseBindMoney(out List<AmmoInfo> _autoAddAmmoInfoList);
                var hasAmmoToSetup = false;
                foreach (var ammo in _autoAddAmmoInfoList)
                {
                    if (ammo != null)
                    {
                        hasAmmoToSetup = true;
                        break;
                    }
                }
                var functionOpenState = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBFunctionOpenState();
                var autoReloadFuncIsOpen = functionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_ShipHangarAmmoReload);
                // Reload shows only when the hangar ammo-reload function is open and there is also
                // ammo to load.
                UnityUtil.SetGameObjectActive(AutoReloadAmmoButton.gameObject, autoReloadFuncIsOpen && hasAmmoToSetup);
                // Trade is left unchanged on this path, so its visibility depends on
                // SetTradeButtonActive.
                UnityUtil.SetGameObjectActive(AssembleButton.gameObject, true);
                UnityUtil.SetGameObjectActive(DisposeButton.gameObject, false);
            }

        }

        public void SetTradeButtonActive(bool isActive)
        {
            // If isActive is true but the ship is destroyed, the button still stays hidden.
            UnityUtil.SetGameObjectActive(TradeButton.gameObject, isActive && (!m_isShipDestoryed));
        }

        public void ShowShipStrikeErrorState(string stateName,string errorInfo)
        {
            // The error text is set whatever the state, so text set while hidden shows up on the
            // next "Show".
            ShipStrikeErrorStateCtrl.SetToUIStateExtra(stateName, false, true);
            ShipStrikeErrorText.text = errorInfo;
        }

        public void SetIsSelected(bool isSel)
        {
            ToggleImage.SetActive(isSel);
        }

        public void Init()
        {
            // Needs the work done in OnBindFiledsCompleted first, since ScrollCtrl and
            // m_shipItemCtrl are set there.
            ScrollCtrl.Init(this, true);
            ScrollCtrl.EventOnUIItemClick += OnItemClick;
            m_shipItemCtrl.Init(false);
        }

        /// <summary>
        /// Raises the event with this item, not the ctrl argument, so listeners always receive the
        /// ShipInfoItemUIController.
        /// </summary>
        protected void OnItemClick(UIControllerBase ctrl)
        {
            if (null != EventOnItemClick)
            {
                EventOnItemClick(this);
            }
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            EventOnItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {

        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            EventOnItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Fill listeners attach straight to the scroll controller's event rather than to an
            // event on this item.
            ScrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index is stored on ScrollCtrl, which InitShipInfo also sets through
            // SetItemIndex.
            return ScrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            ScrollCtrl.ItemIndex = itemIndex;
        }
    }
}

/*
 * Shows the guild's losses to compensate as a pooled, scrolling list under a row of ship type
 * tabs. When bindings complete, the six tabs are mapped to ship types and the row template becomes
 * the prefab of the EasyObjectPool, whose new rows are wired to this controller as they are made.
 * UpdateView stores the list and resource dictionary, marks the tabs, switches the list group
 * between normal and empty and refills the scroll rect from the top. Each row then asks OnItemFill
 * for its data by index. Clicks on a row or on its icon are forwarded unchanged; the tab and back
 * buttons get no listener in this class.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild compensation list: the ship type filter (all, or one type), the pooled list of
    /// the losses to compensate, and the empty hint. A click on a loss or on its ship icon is
    /// passed on to the task.
    /// </summary>
    public class GuildCompensationUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// Tab states: the chosen type's tab shows Select and every other tab Normal; Normal and
        /// Empty also name the list group's two states.
        /// </summary>
        private const string StateSelected = "Select";
        private const string StateNormal = "Normal";
        private const string StateEmpty = "Empty";
        /// <summary>
        /// The name of the pool inside EasyPool whose pool info gets ItemTemplate as its prefab.
        /// </summary>
        private const string ItemPoolName = "GuildCompensationShipItemUIPrefab";

        /// <summary>
        /// Held by reference as UpdateView received it and never null; OnItemFill reads rows from
        /// it by index.
        /// </summary>
        private List<LossCompensation> m_lossCompensationList = new List<LossCompensation>();
        /// <summary>
        /// The resource dictionary from the last UpdateView, handed to each row as it is filled.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;
        /// <summary>
        /// Filled once in OnBindFiledsCompleted; ShipType_Invalid stands for the all-ships tab.
        /// </summary>
        private readonly Dictionary<ShipType, CommonUIStateController> m_shipTypeTabDict = new Dictionary<ShipType, CommonUIStateController>();

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RootState;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackButton;
        /// <summary>
        /// Each tab binds a Button and a CommonUIStateController on the same object: the state
        /// shows selection, and the button gets no listener in this class.
        /// </summary>
        [AutoBind("./ShipTypeGroup/AllShipBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button AllShipBtn;
        [AutoBind("./ShipTypeGroup/AllShipBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllShipBtnState;
        [AutoBind("./ShipTypeGroup/FrigateBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button FrigateBtn;
        [AutoBind("./ShipTypeGroup/FrigateBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FrigateBtnState;
        [AutoBind("./ShipTypeGroup/DestroyerBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button DestroyerBtn;
        [AutoBind("./ShipTypeGroup/DestroyerBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DestroyerBtnState;
        [AutoBind("./ShipTypeGroup/CruiserBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button CruiserBtn;
        [AutoBind("./ShipTypeGroup/CruiserBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CruiserBtnState;
        [AutoBind("./ShipTypeGroup/BattleCruiserBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button BattleCruiserBtn;
        [AutoBind("./ShipTypeGroup/BattleCruiserBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleCruiserBtnState;
        [AutoBind("./ShipTypeGroup/BattleBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button BattleBtn;
        [AutoBind("./ShipTypeGroup/BattleBtn", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BattleBtnState;
        [AutoBind("./ListGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ListState;
        [AutoBind("./ListGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ScrollRect;
        [AutoBind("./ListGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool EasyPool;
        [AutoBind("./ListGroup/ItemRoot/GuildCompensationShipItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemTemplate;
        /// <summary>
        /// Where the item detail of a clicked ship icon is placed (its height).
        /// </summary>
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemDummy;

        public event Action<UIControllerBase> EventOnCompensationItemClick;
        public event Action<CommonItemIconUIController> EventOnCommonIconClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Dictionary.Add throws on a key that is already present, so this mapping is built
            // once per controller.
            m_shipTypeTabDict.Add(ShipType.ShipType_Invalid, AllShipBtnState);
            m_shipTypeTabDict.Add(ShipType.ShipType_Frigate, FrigateBtnState);
            m_shipTypeTabDict.Add(ShipType.ShipType_Destroyer, DestroyerBtnState);
            m_shipTypeTabDict.Add(ShipType.ShipType_Cruiser, CruiserBtnState);
            m_shipTypeTabDict.Add(ShipType.ShipType_BattleCruiser, BattleCruiserBtnState);
            m_shipTypeTabDict.Add(ShipType.ShipType_BattleShip, BattleBtnState);

            // Controllers are created on the template before it becomes the pool's prefab, so
            // copies are made from the prepared template.
            PrefabControllerCreater.CreateAllControllers(ItemTemplate);
            PoolInfo poolInfo = EasyPool.GetPoolInfoByName(ItemPoolName);
            poolInfo.prefab = ItemTemplate;
            // The handler is added before CreatePools, so rows the pool makes in that call are
            // wired too.
            EasyPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            EasyPool.CreatePools();
        }

        private void OnPoolItemCreated(string poolName, GameObject go)
        {
            // Each new row is initialised and hooked up once: its clicks, its fill requests and
            // its ship icon's clicks all come back to this controller.
            var item = go.GetComponent<GuildCompensationShipItemUIController>();
            item.Init();
            item.RegisterItemClickEvent(OnItemClick);
            item.RegisterItemNeedFillEvent(OnItemFill);
            item.EventOnCommonIconClick += OnItemCommonIconClick;
        }

        public UIProcess GetProcess(bool isShow)
        {
            // The effect is not immediate and does not refresh the same state; the caller starts
            // the returned process.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(RootState, isShow ? StateShow : StateClose, false, false));
        }

        /// <summary>
        /// The filter's tab of the ship type (ShipType_Invalid for all) shows selected, and the
        /// list the losses of that type, in the task's order.
        /// </summary>
        public void UpdateView(ShipType shipType, List<LossCompensation> lossCompensationList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Example: shipType Cruiser sets the Cruiser tab to Select and the other five to
            // Normal; a type with no tab leaves all six Normal.
            foreach (var kv in m_shipTypeTabDict)
            {
                kv.Value.SetToUIStateExtra(kv.Key == shipType ? StateSelected : StateNormal, false, true);
            }
            // A null list is replaced by an empty one, which shows the Empty state and gives zero
            // rows.
            m_lossCompensationList = lossCompensationList ?? new List<LossCompensation>();
            m_resDict = resDict;
            ListState.SetToUIStateExtra(m_lossCompensationList.Count > 0 ? StateNormal : StateEmpty, false, true);
            ScrollRect.totalCount = m_lossCompensationList.Count;
            // The refill starts at index 0, so a new list is shown from its first row.
            ScrollRect.RefillCells(0);
        }

        private void OnItemFill(UIControllerBase ctrl)
        {
            var item = ctrl as GuildCompensationShipItemUIController;
            if (item == null)
            {
                return;
            }
            // A row whose index is outside the stored list, such as index 4 of a 4-item list, is
            // left as it was.
            int index = item.GetItemIndex();
            if (index >= 0 && index < m_lossCompensationList.Count)
            {
                item.UpdateView(m_lossCompensationList[index], m_resDict);
            }
        }

        /// <summary>
        /// Forwarded as it is; the listener reads the loss from the row.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl)
        {
            if (EventOnCompensationItemClick != null)
            {
                EventOnCompensationItemClick(ctrl);
            }
        }

        private void OnItemCommonIconClick(CommonItemIconUIController iconCtrl)
        {
            if (EventOnCommonIconClick != null)
            {
                EventOnCommonIconClick(iconCtrl);
            }
        }
    }
}

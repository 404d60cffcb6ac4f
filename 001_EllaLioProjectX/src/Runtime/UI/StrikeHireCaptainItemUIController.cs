/*
 * Shows one hired-captain slot in a scrollable strike list, with the captain's icon, the captain's
 * current ship and that ship's combat stats. OnBindFiledsCompleted creates the ship and captain
 * icon prefabs under their dummy roots. Init then wires the scroll controller and the captain
 * icon, so it must run after binding and before any update. UpdateHireCaptainItem stores the
 * cached entry and draws either an empty slot or a captain, choosing the title, the card state and
 * which reorder buttons show. Clicks on the card, ship icon or captain icon are raised again with
 * this controller as the sender.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;

    /// <summary>
    /// Acts as both a clickable and a scroll item, and hands item index and need-fill handling to
    /// the ScrollItemBaseUIController on the same GameObject.
    /// </summary>
    public class StrikeHireCaptainItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Holds the last entry passed to UpdateHireCaptainItem; a null LBHireCaptain in it marks
        /// an empty slot, and OnItemClick checks that.
        /// </summary>
        protected ShipStrikeUITask.CachedHireCaptain m_cachedHireCaptainInfo;
        public ScrollItemBaseUIController m_scrollCtrl;
        public event Action<UIControllerBase> EventOnCaptainSelectShipButtonClick;
        /// <summary>
        /// Raised only while the slot is empty (see OnItemClick); listeners are added through
        /// RegisterItemClickEvent.
        /// </summary>
        protected event Action<UIControllerBase> EventOnItemClick;
        public event Action<UIControllerBase> EventOnCaptainIconButtonClick;
        protected const string ShipItemName = "HangarShipListItem";
        protected const string CaptainItemName = "CommonCaptainUIPrefab";
        protected CommonCaptainIconUIController m_captainIconCtrl;
        protected HangarShipListItemUIController m_shipIconCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./HireCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform HireCaptainDummyRoot;
        [AutoBind("./ShipIconDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ShipIconDummyRoot;
        [AutoBind("./TitleGroup/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;
        [AutoBind("./DPS/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DPSValueText;
        [AutoBind("./HP/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HPValueText;
        [AutoBind("./Speed/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SpeedValueText;
        [AutoBind("./Range/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RangeValueText;
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonGroupStateCtrl;
        [AutoBind("./ButtonGroup/UPButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpButton;
        [AutoBind("./ButtonGroup/DownButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DownButton;

        /// <summary>
        /// Runs once the AutoBind fields are filled; it builds both child icons, but the captain
        /// icon is initialised later in Init.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Init, GetItemIndex, SetItemIndex and the need-fill methods all read this reference,
            // so the scroll controller must exist on this GameObject.
            this.m_scrollCtrl = base.gameObject.GetComponent<ScrollItemBaseUIController>();
            UnityEngine.GameObject asset = base.GetAssetInContainer("HangarShipListItem") as UnityEngine.GameObject;
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(asset);
            go.transform.SetParent(this.ShipIconDummyRoot, false);
            // Moving the ship icon to the first child makes Unity UI draw it beneath any other
            // children of ShipIconDummyRoot.
            go.transform.SetAsFirstSibling();
            // The controllers on the new instance must exist before GetComponent below can return
            // the ship list item controller.
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(go);
            this.m_shipIconCtrl = go.GetComponent<HangarShipListItemUIController>();
            this.m_shipIconCtrl.Init(true);
            this.m_shipIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnShipItemClick));
            UnityEngine.GameObject captainAsset = base.GetAssetInContainer("CommonCaptainUIPrefab") as UnityEngine.GameObject;
            UnityEngine.GameObject captainGo = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(captainAsset);
            captainGo.transform.SetParent(this.HireCaptainDummyRoot, false);
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(captainGo);
            this.m_captainIconCtrl = captainGo.GetComponent<CommonCaptainIconUIController>();
        }

        public void Init()
        {
            // Needs m_scrollCtrl and m_captainIconCtrl from OnBindFiledsCompleted, and each call
            // adds the click handlers again.
            this.m_scrollCtrl.Init(this, true);
            this.m_scrollCtrl.EventOnUIItemClick += new Action<UIControllerBase>(this.OnItemClick);
            this.m_captainIconCtrl.Init(true);
            this.m_captainIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnCaptainIconClick));
        }

        /// <summary>
        /// captainInfo must not be null because its LBHireCaptain is read at once; nextCaptainInfo
        /// may be null, and then the Down button never shows.
        /// </summary>
        public void UpdateHireCaptainItem(ShipStrikeUITask.CachedHireCaptain captainInfo, ShipStrikeUITask.CachedHireCaptain nextCaptainInfo, List<ConfigData.ShipType> allowInShipTypes, int firstStrikeIndex, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_cachedHireCaptainInfo = captainInfo;
            if (captainInfo.LBHireCaptain == null)
            {
                this.UpdateHireCaptainItemToEmpty();
            }
            else
            {
                this.UpdateHireCaptainItemWithCaptain(allowInShipTypes, firstStrikeIndex, nextCaptainInfo, resDict);
            }
        }

        protected void UpdateHireCaptainItemToEmpty()
        {
            this.TitleText.text = StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_ShipStrike_CaptainCantStrike, new object[0]);
            // Only the title and card state change here, so the icons and stat texts keep whatever
            // they last showed.
            this.m_stateCtrl.SetToUIStateExtra("Empty", false, true, null);
        }

        protected void UpdateHireCaptainItemWithCaptain(List<ConfigData.ShipType> allowInShipTypes, int firstStrikeIndex, ShipStrikeUITask.CachedHireCaptain nextCaptainInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            LBStaticHiredCaptain lBHireCaptain = this.m_cachedHireCaptainInfo.LBHireCaptain;
            LBStaticHiredCaptain.ShipInfo shipInfo = lBHireCaptain.GetCurrShip();
            // The captain's current ship is checked against the allowed types; a failing captain
            // gets the CantStrike state and no reorder buttons.
            if (CommonStrikeUtil.IsCaptainAbleToStrike(allowInShipTypes, this.m_cachedHireCaptainInfo.LBHireCaptain, shipInfo))
            {
                this.m_stateCtrl.SetToUIStateExtra("StrikeAble", false, true, null);
                if (firstStrikeIndex == this.m_cachedHireCaptainInfo.Index)
                {
                    this.TitleText.text = StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_ShipStrike_CaptainFirst, new object[0]);
                }
                else
                {
                    this.TitleText.text = StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_ShipStrike_CaptainAlternate, new object[0]);
                }
                // The slot counts as first only when its Index equals firstStrikeIndex, the same
                // test that picked the title above.
                bool isNotFirst = firstStrikeIndex != this.m_cachedHireCaptainInfo.Index;
                bool isNextAbleToStrike = false;
                if (nextCaptainInfo != null)
                {
                    // The next captain is checked without ship info, unlike this captain, whose
                    // current ship is passed.
                    isNextAbleToStrike = CommonStrikeUtil.IsCaptainAbleToStrike(allowInShipTypes, nextCaptainInfo.LBHireCaptain, null);
                }
                // Example: the first slot with a strike-able next captain gets "Down", and a later
                // slot whose next captain can't strike gets "Up". Being able to move up depends
                // only on not being first.
                if (isNotFirst)
                {
                    this.ButtonGroupStateCtrl.SetToUIStateExtra(!isNextAbleToStrike ? "Up" : "UpAndDown", false, true, null);
                }
                else
                {
                    this.ButtonGroupStateCtrl.SetToUIStateExtra(!isNextAbleToStrike ? "None" : "Down", false, true, null);
                }
            }
            else
            {
                this.ButtonGroupStateCtrl.SetToUIStateExtra("None", false, true, null);
                this.m_stateCtrl.SetToUIStateExtra("CantStrike", false, true, null);
                this.TitleText.text = StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_ShipStrike_CaptainCantStrike, new object[0]);
            }
            // The captain icon, ship icon and stats are refreshed in both the strike-able and
            // can't-strike branches.
            this.m_captainIconCtrl.SetCaptainInfo(lBHireCaptain, false, resDict, this.m_cachedHireCaptainInfo.Index, DiplomacyState.Neutral, false);
            int shipState = CaptainShipStateHelper.GetShipState(lBHireCaptain, shipInfo);
            // When the Driving state is present, the whole state is replaced with 0 before it
            // reaches the ship icon.
            if (CaptainShipStateHelper.CheckShipState(shipState, CaptainShipStateHelper.CaptainShipState.Driving))
            {
                shipState = 0;
            }
            this.m_shipIconCtrl.SetCaptainShipListItemInfo(shipInfo, resDict, shipState, false);
            // A ship that fails the wingman ship type limit is marked as not fitting, but it is
            // still shown with its stats.
            if (!CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(allowInShipTypes, shipInfo.m_ship.GetShipConfInfo().Type))
            {
                this.m_shipIconCtrl.SetCaptainShipTypeNotFix();
            }
            LogicBlockShipCompStaticBasicCtx lBStaticBasicCtx = shipInfo.m_ship.GetLBStaticBasicCtx();
            // DPS and HP are shown with plain ToString, while speed and range are formatted by
            // property id through CommonPropertyUtil.
            this.DPSValueText.text = lBStaticBasicCtx.GetShipTotalDPSValue().ToString();
            this.HPValueText.text = lBStaticBasicCtx.GetShipEquivalentHPMaxValue().ToString();
            float shipMaxSpeed = lBStaticBasicCtx.GetShipMaxSpeed();
            this.SpeedValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrById(0xdd, shipMaxSpeed);
            float shipMaxAttackRangeValue = lBStaticBasicCtx.GetShipMaxAttackRangeValue();
            this.RangeValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrById(0x1eb, shipMaxAttackRangeValue);
        }

        /// <summary>
        /// Returns true when allowInShipTypes is null, meaning no limit, or when it holds the
        /// ship's type. For example, a null list or a list holding the ship's type both give true;
        /// captainInfo is not read.
        /// </summary>
        protected bool IsCaptainShipAbleToStrike(List<ConfigData.ShipType> allowInShipTypes, ShipStrikeUITask.CachedHireCaptain captainInfo, LBStaticHiredCaptain.ShipInfo shipInfo)
        {
            ConfigData.ShipType shipType = shipInfo.m_ship.GetShipConfInfo().Type;
            return ((allowInShipTypes == null) || allowInShipTypes.Exists(e => e == shipType));
        }

        protected void OnItemClick(UIControllerBase ctrl)
        {
            // Card clicks reach listeners only for empty slots; clicks on a filled slot go through
            // the ship and captain icon events.
            if ((this.m_cachedHireCaptainInfo.LBHireCaptain == null) && (this.EventOnItemClick != null))
            {
                this.EventOnItemClick(this);
            }
        }

        protected void OnShipItemClick(UIControllerBase ctrl)
        {
            // Passes this controller as the sender, rather than the ship icon controller that
            // raised the click.
            if (this.EventOnCaptainSelectShipButtonClick != null)
            {
                this.EventOnCaptainSelectShipButtonClick(this);
            }
        }

        protected void OnCaptainIconClick(UIControllerBase ctrl)
        {
            if (this.EventOnCaptainIconButtonClick != null)
            {
                this.EventOnCaptainIconButtonClick(this);
            }
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.EventOnItemClick += action;
        }

        /// <summary>
        /// The body is empty, so double-click listeners are never stored or called.
        /// </summary>
        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.EventOnItemClick -= action;
        }

        /// <summary>
        /// Need-fill handlers are attached to the scroll controller itself, so it raises them
        /// directly.
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The item index lives on the scroll controller; SetItemIndex writes to the same place.
        /// </summary>
        public int GetItemIndex()
        {
            return this.m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            this.m_scrollCtrl.ItemIndex = itemIndex;
        }

        /// <summary>
        /// Gives read access to the entry last passed to UpdateHireCaptainItem.
        /// </summary>
        public ShipStrikeUITask.CachedHireCaptain CachedHireCaptainInfo =>
            this.m_cachedHireCaptainInfo;
    }
}

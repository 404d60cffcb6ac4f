/*
 * Displays one trade-list row in one of three modes: a personal-trade sell offer, a personal-trade
 * purchase offer, or a guild-trade purchase offer. Init registers with the scroll item and wires
 * the four buttons. One of the three Update... methods then stores the target location, picks a UI
 * state string, and fills name, region, icon and price texts from config data and the caller's
 * asset dictionary. Button handlers just log and raise public events with whatever the latest
 * Update... call stored. Update polls every 15 frames to show the time left until the illegal-list
 * refresh, and Clear removes the button listeners.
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
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class TradeListItemUIController : UIControllerBase
    {
        /// <summary>
        /// Frame counter incremented on each Update so that the countdown text refreshes only on
        /// every 15th frame.
        /// </summary>
        private int m_ticks;
        /// <summary>
        /// Location reported by the Goto and Region clicks. The guild mode sets only the solar
        /// system id, so the station id keeps whatever an earlier personal-trade fill left, or 0 on
        /// a fresh row.
        /// </summary>
        private int m_locateSolarSystemId;
        private int m_locateStationId;
        /// <summary>
        /// Assigned only by the guild-trade fill and handed unchanged to the transport click event.
        /// </summary>
        private GuildTradePurchaseInfo m_guildTradePurchaseInfo;
        /// <summary>
        /// Cached by GetGuildLogoController so the logo prefab's controllers are created once per
        /// row.
        /// </summary>
        private GuildLogoController m_guildLogoController;

        [AutoBind("./RegionText/ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RegionButton;
        [AutoBind("./GuildLogoDummy/GuildLogo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject GuildLogoGameObject;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./NpcIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image NpcIconImage;
        [AutoBind("./RegionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RegionText;
        [AutoBind("./PurchasePriceGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchasePriceText;
        [AutoBind("./PurchasePriceGroup/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;
        [AutoBind("./SellPriceGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SellPriceText;
        [AutoBind("./TradeNumGroup/TradeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeNumText;
        [AutoBind("./LingeringGroup/LingeringTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText LingeringTimeFrequentChangeText;
        [AutoBind("./ButtonGroup/GotoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GotoButton;
        [AutoBind("./ButtonGroup/OpenShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx OpenShopButton;
        [AutoBind("./ButtonGroup/TransportButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button TransportButton;
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonGroupUIStateCtrl;
        /// <summary>
        /// The scroll item and UI state controllers are both bound to the row's root object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        /// <summary>
        /// Must run before any button responds. A second call without Clear in between would add
        /// each listener again, so each click would fire its event twice.
        /// </summary>
        public void Init()
        {
            ScrollItemCtrl.Init(this, false);
            RegistEvents();
        }

        /// <summary>
        /// Uses += so repeated calls stack handlers; the scroll item raises this when the row needs
        /// new data.
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void OnPoolObjectReturnPool()
        {

        }

        /// <summary>
        /// The index the scroll item assigned to this row, used by callers to map the row back to
        /// its data.
        /// </summary>
        public int GetItemIndex()
        {
            return ScrollItemCtrl.ItemIndex;
        }

        public void UpdateAsPersonalTradeItemSellInfo(TradeListItemSellInfo tradeListItemSellInfo, System.Collections.Generic.Dictionary<string, UnityEngine.Object> assetDic)
        {
            // Stored first so later Goto and Region clicks report the buying shop's location.
            m_locateSolarSystemId = tradeListItemSellInfo.m_tradeBuyNpcShopInfo.SolarSystemId;
            m_locateStationId = tradeListItemSellInfo.m_tradeBuyNpcShopInfo.StationId;

            // Switches the row layout to the sell variant before its texts are filled.
            UIStateCtrl.SetToUIStateExtra("PersonalTrade_Sell");

            UpdateNpcInfo(
                tradeListItemSellInfo.m_tradeBuyNpcShopInfo.ID,
                tradeListItemSellInfo.m_tradeBuyNpcShopInfo.SolarSystemId,
                assetDic);

            SellPriceText.text = tradeListItemSellInfo.m_price.ToString();

            // Passing true makes a row whose shop is elsewhere show "Goto" rather than "GotoSell".
            UpdateButtonGroup(tradeListItemSellInfo.m_tradeBuyNpcShopInfo.SolarSystemId, tradeListItemSellInfo.m_tradeBuyNpcShopInfo.StationId, true);
        }

        public void UpdateAsPersonalTradeItemPurchaseInfo(TradeListItemInfo tradeListItemInfo, System.Collections.Generic.Dictionary<string, UnityEngine.Object> assetDic)
        {
            m_locateSolarSystemId = tradeListItemInfo.m_tradeNpcDNId.SolarSystemId;
            m_locateStationId = tradeListItemInfo.m_tradeNpcDNId.SpaceStationId;

            // Legality of the traded item picks between two purchase layouts.
            var isLegal = TradeUIHelper.IsPersonalTradeItemLegal(tradeListItemInfo.m_tradeItemId);
            UIStateCtrl.SetToUIStateExtra(isLegal ? "PersonalTrade_PurchaseLegal" : "PersonalTrade_PurchaseIllegal");

            UpdateNpcInfo(
                tradeListItemInfo.m_tradeNpcDNId.NpcId,
                tradeListItemInfo.m_tradeNpcDNId.SolarSystemId,
                assetDic);

            PurchasePriceText.text = tradeListItemInfo.m_currPrice.ToString();
            // Builds the currency icon path and resolves its sprite through the caller's preloaded
            // asset dictionary.
            var moneyIconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(ConfigData.StoreItemType.StoreItemType_Currency, 11);
            MoneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(assetDic, moneyIconResPath);

            // Passing false makes a row whose shop is elsewhere show "GotoSell".
            UpdateButtonGroup(tradeListItemInfo.m_tradeNpcDNId.SolarSystemId, tradeListItemInfo.m_tradeNpcDNId.SpaceStationId, false);
        }

        public void UpdateAsGuildTradeItemPurchaseInfo(GuildTradePurchaseInfo tradeListItemInfo, int startSolarSystemId, System.Collections.Generic.Dictionary<string, UnityEngine.Object> assetDic)
        {
            // Only the solar system is recorded here; m_locateStationId is left untouched.
            m_locateSolarSystemId = tradeListItemInfo.m_solarSystemId;
            m_guildTradePurchaseInfo = tradeListItemInfo;

            UIStateCtrl.SetToUIStateExtra("GuildTrade_Purchase");

            // The guild mode always shows the Transport buttons, without the player-location check
            // used by UpdateButtonGroup.
            ButtonGroupUIStateCtrl.SetToUIStateExtra("Transport");

            // The region text is built from both the start system and the trade port system,
            // unlike the NPC modes.
            UpdateGuildInfo(
                tradeListItemInfo.m_guildInfo,
                startSolarSystemId,
                tradeListItemInfo.m_solarSystemId,
                assetDic);

            PurchasePriceText.text = tradeListItemInfo.m_price.ToString();
            // The trade count is written only in the guild mode.
            TradeNumText.text = tradeListItemInfo.m_count.ToString();
        }

        /// <summary>
        /// The first call creates all controllers under the logo object, then fetches and caches
        /// the GuildLogoController component. Later calls return the cached component.
        /// </summary>
        GuildLogoController GetGuildLogoController()
        {
            if (m_guildLogoController == null)
            {
                PrefabControllerCreater.CreateAllControllers(this.GuildLogoGameObject);
                m_guildLogoController = this.GuildLogoGameObject.GetComponent<GuildLogoController>();
            }
            return m_guildLogoController;
        }

        void UpdateButtonGroup(int solarSystemId, int stationId, bool isSell)
        {
            // If the player is already at the listed system and station, the row shows "OpenShop"
            // in either mode. Otherwise a sell row shows "Goto" and a purchase row shows
            // "GotoSell".
            if (TradeUIHelper.IsPlayerAt(solarSystemId, stationId))
            {
                ButtonGroupUIStateCtrl.SetToUIStateExtra("OpenShop");
            }
            else if (isSell)
            {
                ButtonGroupUIStateCtrl.SetToUIStateExtra("Goto");
            }
            else
            {
                ButtonGroupUIStateCtrl.SetToUIStateExtra("GotoSell");
            }
        }

        void UpdateNpcInfo(int npcTalkerId, int locateSolarSystemId, System.Collections.Generic.Dictionary<string, UnityEngine.Object> assetDic)
        {
            // The config entry for the NPC supplies both the name string key and the avatar ResId
            // used for the icon below.
            var npcTalkerInfo = ConfigDataLoader.GetConfigDataNpcTalkerInfo(npcTalkerId);
            var npcNameStrKey = npcTalkerInfo.NameStrKey;
            // The name is resolved through the story string table, not the general table.
            NameText.text = StringTableProvider.GetStringInStoryStringTable(npcNameStrKey);

            // The region text uses only the solar system; the guild overload also takes a start
            // system.
            RegionText.text = TradeUIHelper.GetTradeNpcLocationStr(locateSolarSystemId);

            var npcIconResPath = CharacterUIHelper.GetSquareIconFromAvatarId(npcTalkerInfo.ResId);
            NpcIconImage.sprite = CommonUIUtil.GetSpriteFromCache(assetDic, npcIconResPath);
        }

        /// <summary>
        /// The logo comes from the lazily created controller, and the name is shown as given, with
        /// no string table lookup.
        /// </summary>
        void UpdateGuildInfo(GuildSimplestInfo guildSimplestInfo, int startSolarSystemId, int tradePortSolarSystemId, System.Collections.Generic.Dictionary<string, UnityEngine.Object> assetDic)
        {
            GuildLogoController guildLogoController = GetGuildLogoController();
            guildLogoController.SetLogo(guildSimplestInfo.m_logoInfo, assetDic);

            this.NameText.text = guildSimplestInfo.m_name;

            RegionText.text = TradeUIHelper.GetTradeNpcLocationStr(startSolarSystemId, tradePortSolarSystemId);
        }

        private void Update()
        {
            m_ticks++;

            // At 60 frames per second this refreshes about four times a second, and it skips the
            // work entirely while the countdown text is hidden.
            if (m_ticks % 15 == 0
                && LingeringTimeFrequentChangeText.gameObject.activeInHierarchy)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var tradeLogicBlock = playerContext.GetLBTrade() as LogicBlockTradeClient;
                var currServerTime = playerContext.GetCurrServerTime();
                // Example: the next refresh is at 10:05:00 and server time is 10:05:30, so left is
                // -30 s, which is clamped to zero. The text then shows 00:00:00 instead of a
                // negative span.
                var left = tradeLogicBlock.GetTradeIlegalListNextRefreshTime() - currServerTime;
                if(left <= TimeSpan.Zero)
                {
                    left = TimeSpan.Zero;
                }
                LingeringTimeFrequentChangeText.SetDateTime(left, FrequentChangeText.TimeFormat.TimeSpan);
            }
        }

        /// <summary>
        /// Raises the Goto event with the system and station stored by the latest Update... call.
        /// </summary>
        void OnGotoButtonClick()
        {
            UnityEngine.Debug.Log("TradeListItemUIController:OnButtonGotoClick");

            if (EventOnGotoButtonClick != null)
            {
                EventOnGotoButtonClick(m_locateSolarSystemId, m_locateStationId);
            }
        }

        void OnOpenShopButtonClick()
        {
            UnityEngine.Debug.Log("TradeListItemUIController:OnOpenShopButtonClick");

            if (EventOnOpenShopButtonClick != null)
            {
                EventOnOpenShopButtonClick();
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one logs nothing. It passes the info stored by the
        /// latest guild-mode fill.
        /// </summary>
        void OnTransportButtonClick()
        {
            if (EventOnTransportButtonClick != null)
            {
                EventOnTransportButtonClick(m_guildTradePurchaseInfo);
            }
        }

        /// <summary>
        /// Only the solar system id is sent; the station is not part of a region click.
        /// </summary>
        void OnRegionButtonClick()
        {
            UnityEngine.Debug.Log("TradeListItemUIController.OnRegionButtonClick");

            if (EventOnRegionButtonClick != null)
            {
                EventOnRegionButtonClick(this.m_locateSolarSystemId);
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// After Clear the buttons have no listeners, so Init must run again before the row is
        /// reused.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            UnRegistEvent();
        }

        void RegistEvents()
        {
            RegionButton.onClick.AddListener(this.OnRegionButtonClick);
            GotoButton.onClick.AddListener(this.OnGotoButtonClick);
            OpenShopButton.onClick.AddListener(this.OnOpenShopButtonClick);
            TransportButton.onClick.AddListener(this.OnTransportButtonClick);
        }

        /// <summary>
        /// RemoveAllListeners also drops any runtime listeners other code added to these buttons'
        /// onClick, not just the ones RegistEvents added.
        /// </summary>
        void UnRegistEvent()
        {
            GotoButton.onClick.RemoveAllListeners();
            OpenShopButton.onClick.RemoveAllListeners();
            TransportButton.onClick.RemoveAllListeners();
            RegionButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Each event is raised only when it has subscribers; the null checks in the handlers make
        /// an unsubscribed click do nothing but log.
        /// </summary>
        public event Action<int, int> EventOnGotoButtonClick;
        public event Action EventOnOpenShopButtonClick;
        public event Action<GuildTradePurchaseInfo> EventOnTransportButtonClick;
        public event Action<int> EventOnRegionButtonClick;
    }
}

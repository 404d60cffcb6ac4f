/*
 * Displays one row of an NPC shop list: the item name, icon, price, stock, owned count, and hints
 * for a faction-credit lock or an unmet tech requirement. When binding completes, the row builds
 * its item icon under the dummy transform and hooks the icon's click, the icon's 3D touch and the
 * button's long press. Each of these is raised again as an event that carries this controller.
 * SetItemInfoToUI fills the row from a shop item info and a resource dictionary. It clears the
 * lock flag, which SetItemSellStateInfo may set again, so IsLockedByFactionCredit reflects only
 * the most recent fill.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopListItemUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_itemButton;
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_itemCtrl;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform m_itemDummyTrans;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_itemNameText;
        [AutoBind("./CDTime/CDTimeText", AutoBindAttribute.InitState.NotInit)]
        public Text m_cdTimeText;
        [AutoBind("./CountTitleText/CountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_itemCountText;
        [AutoBind("./MoneyBGImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_moneyIconImage;
        [AutoBind("./MoneyBGImage/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text m_moneyNumberText;

        [AutoBind("./PossessTitleText/CountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_alreadyHaveCount;

        [AutoBind("./ScientificHint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_depentTechNotSatisfy;
        [AutoBind("./LockImage/TextGroup/HintText", AutoBindAttribute.InitState.NotInit)]
        public Text m_factionCreditHitText;

        /// <summary>
        /// Holds the icon instance created at bind time, not the asset. CreateCommonIconItem clones
        /// this instance.
        /// </summary>
        public GameObject m_itemIconPrefab;
        public CommonItemIconUIController m_itemIconCtrl;
        public ScrollItemBaseUIController m_scrollItemCtrl;

        public NpcShopMainUITask.NpcShopItemUIInfo m_itemUIInfo;
        public System.Collections.Generic.Dictionary<string, UnityEngine.Object> m_resDict;

        // 是否因为阵营声望不足被锁住
        private bool m_isLockedByFactionCredit;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var prefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            var go = UnityEngine.Object.Instantiate(prefab);
            PrefabControllerCreater.CreateAllControllers(go);
            m_itemIconPrefab = go;
            // Passing false keeps the icon's local position, rotation and scale, so it sits
            // relative to the dummy rather than keeping its world placement.
            go.transform.SetParent(m_itemDummyTrans, false);
            m_itemIconCtrl = go.GetComponent<CommonItemIconUIController>();
            // The icon controller is initialised and its handlers are registered once, here. Later
            // fills only update its content.
            m_itemIconCtrl.Init(true);
            m_itemIconCtrl.RegisterItemClickEvent(OnItemIconClick);
            m_itemIconCtrl.RegisterItem3DtouchEvent(OnItemIcon3DTouch);
            m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
            SetButtonLongPressStartListener("m_itemButton", OnItemLongPressStart);
        }

        /// <summary>
        /// Clones the live icon instance, so the copy carries whatever content the icon currently
        /// shows. Returns null before OnBindFiledsCompleted has built the icon.
        /// </summary>
        public GameObject CreateCommonIconItem()
        {
            if (m_itemIconPrefab == null)
            {
                return null;
            }
            GameObject go = GameObject.Instantiate(m_itemIconPrefab);
            return go;
        }

        public void SetItemInfoToUI(NpcShopMainUITask.NpcShopItemUIInfo itemInfo, bool isShowTechDissatisfyObj,
            System.Collections.Generic.Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_itemUIInfo = itemInfo;
            m_resDict = resDict;
            // Reset on every fill so that a lock from a previously shown item does not stay set
            // when the row shows another item. SetItemSellStateInfo sets it again if needed.
            m_isLockedByFactionCredit = false;
            object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_itemType, itemInfo.m_itemConfigId);
            string nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_itemType, itemConfig);
            m_itemNameText.text =
                GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
            // A count label is passed only when shop config exists. It is DefaultOrderCount in
            // abbreviated form; with no config the icon gets null.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_itemType, itemConfig,
                itemInfo.m_itemIsBind,
                false, this.m_itemIconCtrl,
                resDict,
                itemInfo.m_shopItemConfigData == null
                    ? null
                    : StringFormatUtil.ConvertCountToUnitString(itemInfo.m_shopItemConfigData.DefaultOrderCount,
                        DigitFormatUtil.DigitFormatType.Abbreviation));

            // The currency icon is resolved as a currency-type store item whose id is the currency
            // enum value. The sprite then comes from the resource dictionary cache.
            string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency,
                (int) itemInfo.m_currencyType);
            m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath);
            this.m_moneyNumberText.text =
                StringFormatUtil.ConvertFloatToRemain1BehindPointString(
                    GetItemPrice(itemInfo), DigitFormatUtil.DigitFormatType.Abbreviation);
            // When the shop config is null, SetItemSellStateInfo overwrites this text with
            // itemInfo.m_itemNum.
            m_alreadyHaveCount.text = itemInfo.m_itemAlreadyHaveCount.ToString();
            SetItemSellStateInfo(itemInfo.m_itemNum, itemInfo.m_shopItemConfigData);
            // 科技门槛是检查对应商品科技的数据
            if (isShowTechDissatisfyObj)
            {
                // Shows the tech hint only if the dependence check fails for this item. The caller
                // decides whether the check runs at all.
                SetTechConditionInfo(itemInfo.m_shopItemConfigData);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_depentTechNotSatisfy, false);
            }
        }

        public float GetItemPrice(NpcShopMainUITask.NpcShopItemUIInfo itemInfo)
        {
            return itemInfo.m_price;
        }

        public Vector3 GetItemIconPosition()
        {
            return m_itemDummyTrans.position;
        }

        /// <summary>
        /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners[2]
        /// minus corners[0] on x gives the world-space width. For example, corners at x=10 and x=74
        /// give 64.
        /// </summary>
        public float GetItemIconWidth()
        {
            var corners = new Vector3[4];
            (m_itemIconCtrl.transform as RectTransform).GetWorldCorners(corners);
            return Mathf.Abs(corners[2].x - corners[0].x);
        }

        public bool IsLockedByFactionCredit()
        {
            return m_isLockedByFactionCredit;
        }

        /// <summary>
        /// Chooses exactly one UI state. A faction-credit lock wins and returns early, so no count
        /// text is written. Without config the state is SellNormal. With config, a negative count
        /// selects InfiniteItemCount, and any other count selects Normal and shows the number.
        /// </summary>
        private void SetItemSellStateInfo(int itemCount, ConfigDataNpcShopItemInfo config)
        {
            // 是否因为阵营声望等级锁住了
            if (config != null && config.DependFactionId > 0)
            {
                var lbf =
                    (LogicBlockCharacterFactionClient) ((ProjectXPlayerContext) GameManager.Instance.PlayerContext)
                    .GetLBCharacterFaction();
                if (lbf.GetCreditByFactionId(config.DependFactionId) < config.DependFactionCredit)
                {
                    m_isLockedByFactionCredit = true;
                    // The level is derived from the required credit value, not from the player's
                    // current credit.
                    FactionCreditLevel lv = lbf.GetCreditLevelByFactionCreditValue(config.DependFactionCredit);
                    ConfigDataFactionCreditLevelInfo data = GetFactionCreditLevelInfoFromCreditLevel(lv);
                    string str =
                        GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(data.NameStrKey);
                    // This is the distance between the required credit and the minimum of the
                    // level that contains it. For example, a level minimum of 3000 and a
                    // requirement of 3500 give 500, which selects the text with a value. A
                    // requirement of exactly 3000 gives 0 and selects the text without one.
                    var creditGap = Mathf.Abs(data.MinValue - config.DependFactionCredit);
                    if (creditGap != 0)
                    {
                        // 阵营声望未达XX级（还差XX点声望解锁）
                        m_factionCreditHitText.text = StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_FactionCreditLevelForTradePurchaseWithValue, str,
                            creditGap.ToString());
                    }
                    else
                    {
                        // 阵营声望未达XX级（该商品在XX级解锁）
                        m_factionCreditHitText.text =
                            StringFormatUtil.GetStringInStringTableWithId(
                                StringTableId.StringTableId_FactionCreditLevelForTradePurchase, str);
                    }

                    // Set after the hint text so that the Lock state shows the updated message.
                    m_itemCtrl.SetToUIStateExtra("Lock");
                    return;
                }
            }

            if (config == null)
            {
                m_itemCtrl.SetToUIStateExtra("SellNormal");
                m_alreadyHaveCount.text = itemCount.ToString();
            }
            else
            {
                if (itemCount < 0)
                {
                    m_itemCtrl.SetToUIStateExtra("InfiniteItemCount");
                }
                else if (itemCount >= 0)
                {
                    m_itemCtrl.SetToUIStateExtra("Normal");
                    m_itemCountText.text = itemCount.ToString();
                }
            }
        }

        /// <summary>
        /// Scans all credit-level configs linearly and returns the first whose level matches.
        /// Returns null when no entry matches.
        /// </summary>
        private ConfigDataFactionCreditLevelInfo GetFactionCreditLevelInfoFromCreditLevel(FactionCreditLevel lv)
        {
            var dic = ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo();
            foreach (var kvPair in dic)
            {
                if (kvPair.Value.FactionCreditLevel == lv)
                    return kvPair.Value;
            }

            return null;
        }

        private void SetTechConditionInfo(ConfigDataNpcShopItemInfo config)
        {
            // A row without shop config has no tech data to check, so the hint is hidden.
            if (config == null)
            {
                UnityUtil.SetGameObjectActive(m_depentTechNotSatisfy, false);
                return;
            }

            // The check uses the shop config's own type and id rather than the ones in the item
            // info.
            object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(config.Type, config.ConfigID);
            UnityUtil.SetGameObjectActive(m_depentTechNotSatisfy,
                !StoreItemUIHelper.CheckCurrItemTechDependence(config.Type, itemConfig));
        }

        #region ItemEvent

        /// <summary>
        /// Listeners receive this row controller, so one handler can serve every row and identify
        /// the item through m_itemUIInfo.
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnItemIconClick;

        /// <summary>
        /// The icon controller passed in is ignored. The null check skips raising when nothing is
        /// subscribed.
        /// </summary>
        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnItemIconClick != null)
            {
                this.EventOnItemIconClick(this);
            }
        }

        public event Action<NpcShopListItemUIController> EventOnItemIcon3DTouch;

        private void OnItemIcon3DTouch(UIControllerBase ctrl)
        {
            if (this.EventOnItemIcon3DTouch != null)
            {
                this.EventOnItemIcon3DTouch(this);
            }
        }

        public event Action<NpcShopListItemUIController> EventOnItemLongPressStart;

        /// <summary>
        /// Registered through SetButtonLongPressStartListener by field name. It fires at the start
        /// of a long press on m_itemButton, not on release.
        /// </summary>
        private void OnItemLongPressStart(UIControllerBase ctrl)
        {
            if (EventOnItemLongPressStart != null)
            {
                EventOnItemLongPressStart(this);
            }
        }

        #endregion ItemEvent
    }
}

using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One guild benefit entry in a scrolling list: icon, name, source text, one currency amount,
    /// up to MaxRewardCount reward icons and two time texts.
    /// </summary>
    [HotFix]
    public sealed class GuildBenefitsCommonItemUIController : UIControllerBase
    {
        public const string SimpleCommonItem = "SimpleCommonItem";
        public const string RewardItem = "RewardItem";
        /// <summary>
        /// The reward group holds exactly this many icon slots, built in OnBindFiledsCompleted;
        /// every loop over the slot list relies on that count.
        /// </summary>
        public const int MaxRewardCount = 8;

        [AutoBind("./NormalGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_giftBagIconTf;
        [AutoBind("./NormalGroup/IconNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemNameText;
        [AutoBind("./NormalGroup/IconNameText/ComeFromText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemComeFromText;
        [AutoBind("./NormalGroup/GSupplyImage/MoneyIconBgImage/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_currencyImage;
        [AutoBind("./NormalGroup/GSupplyImage/SupplyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_currencyText;
        [AutoBind("./NormalGroup/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rewardItemGroup;
        [AutoBind("./NormalGroup/ItemGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_rewardItemTemplateTf;
        [AutoBind("./NormalGroup/ResidueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_timeUntilExpiredText;
        [AutoBind("./NormalGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_timeFromCreatedText;
        [AutoBind("./NormalGroup/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_rewardObtainButton;
        [AutoBind("./NoMoreGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_noMoreStateCtrl;

        ScrollItemBaseUIController m_scrollItemBaseUICtrl;
        [DoNotToLua]
        public int ItemIndex => m_scrollItemBaseUICtrl.ItemIndex;

        readonly List<CommonItemIconUIController> m_rewardItemCtrlList = new List<CommonItemIconUIController>();
        GuildBenefitsSimpleCommonItemUIController m_simpleIconCtrl;

        [DoNotToLua]
        public GuildCommonBenefitsInfo ItemInfo { get; private set; }

        [DoNotToLua]
        public event Action<UIControllerBase> EventOnPreviewItemClick;
        [DoNotToLua]
        public event Action<UIControllerBase> EventOnObtainRewardsClick;

        /// <summary>
        /// Must run after OnBindFiledsCompleted has made the reward slots, because the controller
        /// list is filled from the group's children here.
        /// </summary>
        public void Init()
        {
            m_scrollItemBaseUICtrl = GetComponent<ScrollItemBaseUIController>();
            // Expects the simple icon instantiated in OnBindFiledsCompleted to be the first child
            // of the icon dummy.
            var iconTf = m_giftBagIconTf.GetChild(0);
            m_simpleIconCtrl = iconTf.GetComponent<GuildBenefitsSimpleCommonItemUIController>();

            // Keeps the slots in hierarchy order, which matches the indices given by SetItemIndex.
            m_rewardItemCtrlList.AddRange(m_rewardItemGroup.GetComponentsInChildren<CommonItemIconUIController>());
            foreach (var itemCtrl in m_rewardItemCtrlList)
            {
                itemCtrl.Init(true);
                itemCtrl.RegisterItemClickEvent(OnPreviewItemClick);
            }

            m_rewardObtainButton.onClick.AddListener(OnObtainRewardsClick);
        }

        #region 接口
        [DoNotToLua]
        public void UpdateCommonItem(string stateName, GuildCommonBenefitsInfo commonItemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            ItemInfo = commonItemInfo;
            m_noMoreStateCtrl.SetToUIStateExtra(stateName);

            //对应的表
            var cfg = ConfigDataLoader.GetConfigDataGuildBenefitsConfigInfo(commonItemInfo.m_configId);
            // Both config lookups are used without a null check, so an unknown config id or text
            // template id fails here.
            var predefineData = ConfigDataLoader.GetConfigDataPredefineGuildBenefitsInfo(cfg.TextTemplateId);

            //基础信息
            var subRankResFullPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(cfg.SubRank);
            var iconResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", cfg.IconResPath);
            m_simpleIconCtrl.UpdateSimpleItem(subRankResFullPath, iconResFullPath, resDict);
            m_itemNameText.text = StringTableProvider.GetStringInDefaultStringTable(cfg.NameStrKey);

            var contentStr = StringTableProvider.GetStringInDefaultStringTable(predefineData.ContentStrKey);
            m_itemComeFromText.text = StringFormatUtil.ParseFormatString(contentStr, predefineData.ContentFormatStringParamTypeList, 
                commonItemInfo.m_textTemplateParamList);
            
            //图标信息
            var currencyCount = 0;
            // Only the first currency item is shown; if there is none the amount shows 0 and the
            // currency image keeps its old sprite.
            foreach (var itemInfo in commonItemInfo.m_itemList)
            {
                if(itemInfo.m_itemType == StoreItemType.StoreItemType_Currency)
                {
                    var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemInfo.m_itemType, itemInfo.m_id);
                    m_currencyImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);
                    currencyCount = itemInfo.m_count;
                    //mark：目前基本工会就只有一种货币
                    break;
                }
            }
            m_currencyText.text = currencyCount.ToString();

            //奖品
            var index = 0;
            // Currency entries are skipped and do not use a slot; at most MaxRewardCount other
            // items are shown, and any more are dropped.
            foreach (var itemInfo in commonItemInfo.m_itemList)
            {
                if (index >= MaxRewardCount)
                {
                    break;
                }

                if (itemInfo.m_itemType == StoreItemType.StoreItemType_Currency)
                {
                    continue;
                }
                // index counts only shown rewards, so slot n holds the n-th non-currency item,
                // e.g. items [currency, A, B] put A in slot 0 and B in slot 1.
                var itemIconCtrl = m_rewardItemCtrlList[index];
                UnityUtil.SetGameObjectActive(itemIconCtrl.gameObject, true);
                var configInfo = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_itemType, itemInfo.m_id);
                itemIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_itemType, configInfo,
                    itemInfo.m_isBind, itemInfo.m_isFreezing, itemIconCtrl, resDict, itemInfo.m_count, false);
                index++;
            }

            // Hides the unused slots, e.g. 3 rewards leave slots 3 to 7 hidden; needed because a
            // reused list item may still show an older entry's icons.
            for (var i = index; i < MaxRewardCount; i++)
            {
                UnityUtil.SetGameObjectActive(m_rewardItemCtrlList[i].gameObject, false);
            }

            //时间
            var serverTime = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetCurrServerTime();
            // Both spans are measured from the current server time, not the local clock, so they
            // match the server's idea of expiry.
            var leftTimeSpan = commonItemInfo.m_expireTime - serverTime;
            var createTimeSpan = serverTime - commonItemInfo.m_createTime;
            var timeFromCreatedStr = $"{StringFormatUtil.ConvertTimeSpanToDayOrHour(createTimeSpan)}{StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Before)}";
            m_timeFromCreatedText.text = timeFromCreatedStr;
            // This text is overwritten by the remaining-time string two lines below.
            m_timeUntilExpiredText.text = timeFromCreatedStr;
            var leftTimeFormatStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EffectiveTimeLeft);
            m_timeUntilExpiredText.text = string.Format(leftTimeFormatStr, StringFormatUtil.ConvertTimeSpanToHour(leftTimeSpan));
        }

        #endregion

        #region Event
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the base can localize text while it binds.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            var iconPrefab = GetAssetInContainer<GameObject>(SimpleCommonItem);
            // Builds the main icon once under the icon dummy; Init later reads it back as child 0.
            var iconTf = UnityEngine.Object.Instantiate(iconPrefab, m_giftBagIconTf, false);
            PrefabControllerCreater.CreateAllControllers(iconTf);

            var rewardItemPrefab = GetAssetInContainer<GameObject>(RewardItem);
            // The first reward icon goes inside the template node, so copying the template carries
            // an icon with it.
            var rewardItemIcon = UnityEngine.Object.Instantiate(rewardItemPrefab, m_rewardItemTemplateTf, false);
            PrefabControllerCreater.CreateAllControllers(rewardItemIcon);

            //节点拷贝
            for (int i = 0; i < MaxRewardCount; ++i)
            {
                var tmpTf = rewardItemIcon.transform;
                // Slot 0 uses the template itself; each later slot is a copy of the template under
                // the group, and its icon is that copy's first child.
                if (i != 0)
                {
                    var copyTf = UnityEngine.Object.Instantiate(m_rewardItemTemplateTf, m_rewardItemGroup.transform, false);
                    tmpTf = copyTf.transform.GetChild(0);
                }
                var itemIconCtrl = tmpTf.GetComponent<CommonItemIconUIController>();
                itemIconCtrl.SetItemIndex(i);
            }
        }

        private void OnPreviewItemClick(UIControllerBase ctrl)
        {
            if (EventOnPreviewItemClick != null)
            {
                EventOnPreviewItemClick(ctrl);
            }
        }

        private void OnObtainRewardsClick()
        {
            if (EventOnObtainRewardsClick != null)
            {
                EventOnObtainRewardsClick(this);
            }
        }
        #endregion
    }
}

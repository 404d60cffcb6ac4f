/*
 * Fills one recharge shop cell from an LBRechargeItem and reports taps on its buy button.
 * UpdateRechageItem writes the configured currency count, background sprite, bonus number and
 * discount text into the bound widgets. It then asks the player context's SDK interface for the
 * store price and currency. The item is kept in m_rechargeItem, so the click handler wired in
 * OnBindFiledsCompleted can raise EventOnRechargeItemBuyButtonClick with that item's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 充值物品ui控制器（每一个cell可以看做是一个小打开
    /// </summary>
    public sealed class RechargeItemShopListItemUIController : UIControllerBase
    {
        /// <summary>
        /// 构建物品的Id,
        /// </summary>
        public event Action<int> EventOnRechargeItemBuyButtonClick;

        //首充双倍描述
        static string m_rechargeItemfirstBonusDesc;

        //额外赠送筹码的描述
        static string m_normalBonusDesc;

        //首充双倍
        static string RechargeItemfirstItemBonusDesc
        {
            get
            {
                // The text is loaded from the string table on the first read and cached in a
                // static field that every cell shares. An empty result is fetched again on the
                // next read.
                if (string.IsNullOrEmpty(m_rechargeItemfirstBonusDesc))
                {
                    m_rechargeItemfirstBonusDesc
                    = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_RechargeItemFirstBonusDesc);
                }
                return m_rechargeItemfirstBonusDesc;
            }
            set { m_rechargeItemfirstBonusDesc = value; }
        }

        //额外赠送筹码
        static string RechargetItemNormalBonusDesc
        {
            get
            {
                // This uses the same lazy static caching as above. UpdateRechageItem uses this
                // string as the format for the discount line.
                if (string.IsNullOrEmpty(m_normalBonusDesc))
                {
                    m_normalBonusDesc
                    = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_RechargeItemNormalBonusDesc);
                }
                return m_normalBonusDesc;
            }
            set { m_normalBonusDesc = value; }
        }

        
        //购买按钮的价格
        [AutoBind("./BuyButton/PriceText")]
        public Text BuyButtonPriceText;

        //购买按钮的货币种类
        [AutoBind("./BuyButton/IconGroup/IconText")]
        public Text BuyButtonCurrencyText;

        //购买按钮
        [AutoBind("./BuyButton")]
        public ButtonEx BuyButton;

        //额外赠送筹码数量
        [AutoBind("./BonusValueRoot/NumberText")]
        public Text BonusValueNumberText;

        //总计的物品value
        [AutoBind("./TotalValueNumberText")]
        public Text TotalValueNumberText;

        //额外赠送的物品value的父节点
        [AutoBind("./BonusValueRoot")]
        public GameObject BonusValueRoot;

        //额外奖励（描述）
        [AutoBind("./ExtraRewardRoot/ExtraRewardText")]
        public Text ExtraRewardText;

        //额外奖励的根节点状态机，控制显示的节点
        [AutoBind("./ExtraRewardRoot")]
        public CommonUIStateController ExtraRewardStateCtrl;


        //每一个cell object下面都有一个image
        [AutoBind("./")]
        public Image BGImage;
        //额外奖励的根节点，有折扣时显示
        [AutoBind("./ExtraRewardRoot")]
        public GameObject ExtraRewardRoot;

        //构建物品项的具体的中的数据
        LBRechargeItem m_rechargeItem;

        /// <summary>
        /// 更新物品数据
        /// </summary>
        /// <param name="rechargeItem">支付物品的数据结构</param>
        /// <param name="resDict">资源包</param>
        public void UpdateRechageItem(LBRechargeItem rechargeItem, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Kept so the click handler can read the item's id.
            m_rechargeItem = rechargeItem;

            //更新可以获得的总的筹码数量
            TotalValueNumberText.text = m_rechargeItem.m_confInfo.CurrencyCount + "";
            
            //更新背景的样式
            var imageSpriteFullPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/",
                rechargeItem.m_confInfo.IconPath);
            
            // The sprite is looked up in the caller's resDict by the full path, which is built
            // from the fixed folder plus the configured IconPath.
            BGImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, imageSpriteFullPath);

            
            //更新额外赠送，
            if(m_rechargeItem.m_confInfo.NormalBonus != 0)
            {
                // A non-zero NormalBonus such as 50 is shown as "50". Only the number text is
                // toggled, not BonusValueRoot.
                UnityUtil.SetGameObjectActive(BonusValueNumberText.gameObject, true);
                BonusValueNumberText.text = m_rechargeItem.m_confInfo.NormalBonus + "";
            }
            else
            {
                // A bonus of 0 hides the number text explicitly, so a reused cell does not keep an
                // earlier item's bonus.
                UnityUtil.SetGameObjectActive(BonusValueNumberText.gameObject, false);
            }
            //更新额外的描述                     
           ExtraRewardStateCtrl.SetToUIStateExtra("ExtraReward");


            // A Discount of 0 hides ExtraRewardRoot. Otherwise Discount fills {0} of the
            // normal-bonus string, so a format of "+{0}" with Discount 20 gives "+20". Any
            // exception here, such as a FormatException from the table text, is caught and
            // dropped, which leaves the root and text as they were and still lets the price update
            // run.
            try
            {
                if (m_rechargeItem.m_confInfo.Discount != 0)    
                {
                    UnityUtil.SetGameObjectActive(ExtraRewardRoot, true);

                    var rechargeDesc
                        = string.Format(RechargetItemNormalBonusDesc,
                        m_rechargeItem.m_confInfo.Discount);

                    ExtraRewardText.text = rechargeDesc;
                }
                else
                {
                    UnityUtil.SetGameObjectActive(ExtraRewardRoot, false);
                }
            }
            catch(Exception)
            {

            }
               

            //更新价格
            var lbSdkInterface = ((GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface());
            // The price comes from the SDK interface, keyed by RechargeGoodsType.Item and the item
            // id, not from config.
            var rechargeGoodsInfo = lbSdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.Item, m_rechargeItem.m_readonlyInfo.m_id);
           
            // If no goods info comes back, the price and currency texts keep their previous
            // values.
            if (rechargeGoodsInfo != null)
            {
                BuyButtonPriceText.text = StringFormatUtil.ConvertFloatToRemain2BehindPointString((float)rechargeGoodsInfo.m_displayPrice);

                //更新货币种类
                BuyButtonCurrencyText.text = rechargeGoodsInfo.m_displayCurrency;
            }
        }

        /// <summary>
        ///绑定控件后执行的动作
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Routes BuyButton clicks to OnRechargeItemBuyButtonClick once the base binding has
            // finished.
            SetButtonClickListener("BuyButton", OnRechargeItemBuyButtonClick);
        }


        /// <summary>
        /// 点击item中具体的物品进行购买动作
        /// </summary>
        /// <param name="ctrl"></param>
        void OnRechargeItemBuyButtonClick(UIControllerBase ctrl)
        {
            if (EventOnRechargeItemBuyButtonClick != null)
            {
                // Sends the id of the item from the last UpdateRechageItem call.
                EventOnRechargeItemBuyButtonClick(m_rechargeItem.m_readonlyInfo.m_id);
            
            }
        }
    }
}

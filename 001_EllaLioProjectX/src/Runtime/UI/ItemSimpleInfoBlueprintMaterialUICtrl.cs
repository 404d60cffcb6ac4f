/*
 * Fills one cost row with a name, an amount and an icon. UpdateMaterialInfo handles non-currency
 * costs: it reads P1 as the StoreItemType, P2 as the item id and P3 as the amount, and sets the
 * background state from the item's sub-rank. UpdateCurrencyInfo reads P1 as the currency type and
 * P2 as the amount, or uses the guild trade money label instead.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemSimpleInfoBlueprintMaterialUICtrl : UIControllerBase
    {
        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./DetailGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ValueText;
        [AutoBind("./Image/Image", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        [AutoBind("./Image/Bg", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_bgState;
        public void UpdateMaterialInfo(CostInfo costInfo, Sprite sprite)
        {
            // Currency costs do nothing here and leave the row's texts and icon as they were;
            // those costs go through UpdateCurrencyInfo.
            if (costInfo.P1 != (int)StoreItemType.Currency)
            {
                var name = ClientStoreItemBaseHelper.GetItemNameStringKey((StoreItemType)costInfo.P1, costInfo.P2);
                NameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(name);
                ValueText.text = costInfo.P3.ToString();
                IconImage.sprite = sprite;
                var itemConfig = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)costInfo.P1, costInfo.P2);
                var rankType = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfig);
                // None and Max are not used as states. Any other rank is applied by its enum name,
                // and for None or Max the background keeps its earlier state.
                if (rankType != SubRankType.SubRankType_None && rankType != SubRankType.SubRankType_Max)
                {
                    m_bgState.SetToUIStateExtra(rankType.ToString());
                }
            }
        }

        public void UpdateCurrencyInfo(CostInfo costInfo, Sprite sprite, bool is4Guild)
        {
            // When is4Guild is true, the name comes from the guild trade money string instead of
            // the currency type in P1.
            NameText.text = is4Guild ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradeMoney) 
                : StringFormatUtil.GetCurrencyTypeName((CurrencyType)costInfo.P1);
            // For currency costs the amount is in P2, not P3 as it is for items.
            ValueText.text = costInfo.P2.ToString();
            IconImage.sprite = sprite;
        }
    }
}

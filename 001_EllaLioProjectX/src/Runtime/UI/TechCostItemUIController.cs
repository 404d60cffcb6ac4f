/*
 * Shows one cost entry of a tech upgrade: an icon, a name, owned versus needed amount, and whether
 * the player can pay it. SetCostItemInfo reads the owned amount from the player context for a
 * currency or a store item. It compares the actual cost with the configured one to show a
 * reduction arrow, and switches the item's state to "Satisfy" or "Unsatisfy".
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechCostItemUIController : UIControllerBase
    {
        public CostInfo CostItemInfo { get; set; }

        [AutoBind("./AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;

        [AutoBind("./MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIconImage;
        [AutoBind("./ItemIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ItemIconImage;
        [AutoBind("./ArrowImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ReduceEffectImage;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public Button ItemButton;

        [AutoBind("./MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyText;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        public override void Clear()
        {
            CostItemInfo = null;

            base.Clear();
        }

        public void SetCostItemInfo(CostInfo realCostInfo, CostInfo configCostInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            CostItemInfo = realCostInfo;

            ulong count = 0;
            int needCount = 0;
            string resName = string.Empty;

            ProjectXPlayerContext pxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Only currency and item costs are handled; for any other type the counters stay 0 and
            // the name empty, so the text reads "0/0", the state becomes "Satisfy", and both icons
            // keep their previous visibility.
            switch (CostItemInfo.CostType)
            {
                // For currency costs P1 is the currency type and P2 the amount needed.
                case CostType.CostType_Currency:
                    count = pxPlayerContext.GetLBCharacter().GetCurrencyByType((CurrencyType)CostItemInfo.P1);
                    needCount = CostItemInfo.P2;
                    string resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, CostItemInfo.P1);
                    MoneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath);
                    MoneyIconImage.gameObject.SetActive(true);
                    ItemIconImage.gameObject.SetActive(false);

                    string nameStrKey = ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo(CostItemInfo.P1).NameStrKey;
                    resName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStrKey);
                    // The arrow appears when the actual amount is below the configured one, e.g.
                    // real 800 against config 1000.
                    ReduceEffectImage.gameObject.SetActive(realCostInfo.P2 < configCostInfo.P2);
                    break;
                // For item costs P1 is the store item type, P2 the item id and P3 the amount
                // needed; the owned count is cast to ulong to share the count variable.
                case CostType.CostType_Item:
                    count = (ulong)pxPlayerContext.GetLBItemStore().GetMSStoreItemCountById((StoreItemType)realCostInfo.P1, realCostInfo.P2);
                    needCount = realCostInfo.P3;
                    string resPath2 = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)realCostInfo.P1, realCostInfo.P2);
                    ItemIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath2);
                    ItemIconImage.gameObject.SetActive(true);
                    MoneyIconImage.gameObject.SetActive(false);

                    resName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey((StoreItemType)realCostInfo.P1, CostItemInfo.P2));
                    ReduceEffectImage.gameObject.SetActive(realCostInfo.P3 < configCostInfo.P3);
                    break;
            }

            // Text reads owned/needed, and only the owned side uses the abbreviation format.
            MoneyText.text = $"{StringFormatUtil.ConvertCountToUnitString(count, DigitFormatUtil.DigitFormatType.Abbreviation)}/{StringFormatUtil.ConvertCountToUnitString(needCount, DigitFormatUtil.DigitFormatType.None)}";
            // Example: 1500 owned against 2000 needed gives "Unsatisfy"; equal amounts count as
            // satisfied.
            if (count < (ulong)needCount)
            {
                ItemStateCtrl.SetToUIStateExtra("Unsatisfy");
            }
            else
            {
                ItemStateCtrl.SetToUIStateExtra("Satisfy");
            }
            NameText.text = resName;
        }
    }
}

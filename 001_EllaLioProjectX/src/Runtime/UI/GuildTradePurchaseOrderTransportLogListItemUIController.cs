/*
 * Drives one row in a scrolling log of guild trade purchase-order transports, turning a log entry
 * into one line of text. UpdateLogInfo picks a string-table template by log type. It fills the
 * template with the entry's time, item count, item name and solar system name. The other methods
 * hand index, fill and click wiring to the ScrollItemBaseUIController on the row root, where the
 * log text also sits.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildTradePurchaseOrderTransportLogListItemUIController : UIControllerBase, IClickableScrollItem
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Text LogText;

        public void Init()
        {
            ScrollItemCtrl.Init(this, true);
        }

        public void UpdateLogInfo(GuildTradePurchaseOrderTransportLogInfo logInfo)
        {
            string tradeLogMsg = string.Empty;
            // Only the start, fail and succeed types have templates, and any other type leaves the
            // message empty.
            switch (logInfo.m_logType)
            {
                case GuildTradePurchaseOrderTransportLogType.TradeTransportStart:
                    tradeLogMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradePurchaseOrderTransportStartLog);
                    break;
                case GuildTradePurchaseOrderTransportLogType.TradeTransportFail:
                    tradeLogMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradePurchaseOrderTransportFailLog);
                    break;
                case GuildTradePurchaseOrderTransportLogType.TradeTransportSucceed:
                    tradeLogMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildTradePurchaseOrderTransportSucceedLog);
                    break;
            }
            // Shown as is when no template was chosen, so an unknown log type shows ??? instead of
            // a blank line.
            var resultStr = "???";
            if (!string.IsNullOrEmpty(tradeLogMsg))
            {
                // The item name comes from the item config's name key, looked up in the default
                // string table.
                var itemConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(logInfo.m_itemConfigId);
                var itemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(itemConfigInfo.NameStrKey);
                var solarSystemName = TradeUIHelper.GetSolarSystemName(logInfo.m_solarSystemId);
                // The time is formatted to the minute, without seconds.
                var time = StringFormatUtil.GetTimeAndDateStringFromDateTimeWithoutSec(logInfo.m_time); 
                // The arguments go in as {0} time, {1} count, {2} item name and {3} solar system
                // name, so each template refers to them by those indexes. For example, a count of
                // 5 fills {1} with 5.
                resultStr = string.Format(tradeLogMsg, time, logInfo.m_itemCount, itemName, solarSystemName);
            }
            LogText.text = resultStr;
        }

        public int GetItemIndex()
        {
            return ScrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            ScrollItemCtrl.ItemIndex = index;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            ScrollItemCtrl.EventOnUIItemDoubleClick += action;
        }
    }
}

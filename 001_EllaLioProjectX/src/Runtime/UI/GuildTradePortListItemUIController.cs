/*
 * Drives one row in a scrolling list of the guild's trade ports, showing the port's name and
 * level. Two status icons show an outgoing transport and a purchase order. UpdateTradePortInfo
 * stores the port data and must run before the icon, selection and id methods, which all read it.
 * SetIsSelected switches the row and both icons between the selected and unselected looks. The
 * other methods pass index and click wiring through to the ScrollItemBaseUIController on the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildTradePortListItemUIController : UIControllerBase,   IClickableScrollItem
	{
		/// <summary>
		/// Set by UpdateTradePortInfo, and its solar system id keys the name and level lookups.
		/// </summary>
		private GuildTradePortExtraInfo m_guildTradePortExtraInfo;

		[AutoBind("./PlanIconImage", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController PlanIconImageUICtrl;
		[AutoBind("./OrderIconImage", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController OrderIconImageCtrl ;
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public ScrollItemBaseUIController ScrollItemCtrl ;
		[AutoBind("./TradePortNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text TradePortNameText;
        [AutoBind("./TradePortLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradePortLevelText;
        /// <summary>
        /// Bound to the row root, the same object as ScrollItemCtrl, and switched between the
        /// Selected and Unselected states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController UIStateCtrl;

       public void Init()
       {
            ScrollItemCtrl.Init(this, true);
	    }

       public void UpdateTradePortInfo(GuildTradePortExtraInfo guildTradePortExtraInfo)
       {
			m_guildTradePortExtraInfo = guildTradePortExtraInfo;
            var portName = TradeUIHelper.GetTradePortName(guildTradePortExtraInfo.m_solarSystemId);
			TradePortNameText.text = portName;
            TradePortLevelText.text = TradeUIHelper.GetGuildTradePortLevel(guildTradePortExtraInfo.m_solarSystemId).ToString();
            // New data always starts with unselected icons, so a selected row must be marked again
            // with SetIsSelected after an update.
            SetPlanAndOrderIconImage(false);
        }

		public void SetIsSelected(bool isSelected)
		{
			UIStateCtrl.SetToUIStateExtra(isSelected ? "Selected" : "Unselected", false, true);
			SetPlanAndOrderIconImage(isSelected);
        }

		public int GetPortSolarSystemId()
		{
			return m_guildTradePortExtraInfo.m_solarSystemId;
        }
 
        /// <summary>
        /// A nonzero instance id counts as ongoing. The plan icon follows the outgoing transport
        /// id, and the order icon follows the purchase id.
        /// </summary>
        public void SetPlanAndOrderIconImage(bool isSelect)
		{
            PlanIconImageUICtrl.SetToUIStateExtra(GetStateStr(isSelect, m_guildTradePortExtraInfo.m_outGoingTransportInstanceId != 0), false, true);
			OrderIconImageCtrl.SetToUIStateExtra(GetStateStr(isSelect, m_guildTradePortExtraInfo.m_purchaseInstanceId != 0), false, true);
		}

		/// <summary>
		/// Builds the state name from both flags. For example, a selected row with an ongoing order
		/// gives SelectedFull, and an unselected row with none gives UnselectedEmpty.
		/// </summary>
		private string GetStateStr(bool isSelect, bool isOnGoing)
		{
            if (isSelect)
            {
                return isOnGoing ? "SelectedFull" : "SelectedEmpty";
            }
            return isOnGoing ? "UnselectedFull" : "UnselectedEmpty";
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

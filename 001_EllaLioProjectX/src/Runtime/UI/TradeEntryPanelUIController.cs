/*
 * Controls the trade entry panel, which holds TradeGuildButton and TradePersonageButton and shows
 * the guild's purchase and transport order counts. GetUIProcess builds the show or close animation
 * from the root state controller. UpdateGuildTradeOrderCount writes the two counts into their text
 * fields.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public sealed class TradeEntryPanelUIController : UIControllerBase
	{
		[AutoBind("./ContentGroup/TradeGuildButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx TradeGuildButton;
		[AutoBind("./ContentGroup/TradePersonageButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx TradePersonageButton;
		[AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx CloseButton ;
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController UIStateController ;
		[AutoBind("./ContentGroup/TradeGuildButton/TradeGuildGroup/GoodsText/GoodsText", AutoBindAttribute.InitState.NotInit, false)]
		public Text GuildTradePurchaseOrderCountText;
		[AutoBind("./ContentGroup/TradeGuildButton/TradeGuildGroup/TransportationText/TransportationText", AutoBindAttribute.InitState.NotInit, false)]
		public Text GuildTradeTransportOrderCountText;

        /// <summary>
        /// Plays the Show state when isShow is true and Close otherwise, wrapped in a parallel-mode
        /// common state effect process for the caller to run.
        /// </summary>
        public UIProcess GetUIProcess(bool isShow) 
		{
            var stateEffectInfo = new UIPlayingEffectInfo(UIStateController, isShow ? "Show" : "Close", false, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, stateEffectInfo);
        }

		public void UpdateGuildTradeOrderCount(int purchaseOrderCount, int transportOrderCount)
		{
			// The counts appear as plain integers with no formatting, so 12 and 3 show as 12 and
			// 3.
			GuildTradePurchaseOrderCountText.text = purchaseOrderCount.ToString();
			GuildTradeTransportOrderCountText.text = transportOrderCount.ToString();
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}

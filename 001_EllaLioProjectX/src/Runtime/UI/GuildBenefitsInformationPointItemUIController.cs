/*
 * Fills one reward tile of a guild benefits list, either from a benefit record or from a config
 * entry. It switches the tile to a named UI state, shows the red point only in the "CanReceive"
 * state, and sets the sub-rank frame state, the icon sprite, the count text and the threshold
 * text. Both update overloads store the state name and the source object, so callers can read them
 * back through StateName and ItemInfo. Every member first checks its static bridge field; when
 * that field is non-null, the call is passed to it and the local body is skipped.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;


namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// 信物要求[军团贡献度]组件
	/// </summary>
	public sealed class GuildBenefitsInformationPointItemUIController : UIControllerBase
	{
		private string m_stateName;
		/// <summary>
		/// Holds a GuildInformationPointBenefitsInfo or a ConfigDataGuildBenefitsConfigInfo,
		/// whichever overload ran last, so readers of ItemInfo must check the type.
		/// </summary>
		private object m_itemInfo;

		/// <summary>
		/// Each member has its own bridge field, and a null field means the member's own body runs.
		/// </summary>
		private static IL.DelegateBridge __Hotfix_UpdateInformationPointItem_1;
		private static IL.DelegateBridge __Hotfix_UpdateInformationPointItem_0;
		private static IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;
		private static IL.DelegateBridge __Hotfix_get_StateName;
		private static IL.DelegateBridge __Hotfix_set_StateName;
		private static IL.DelegateBridge __Hotfix_get_ItemInfo;
		private static IL.DelegateBridge __Hotfix_set_ItemInfo;

		public string StateName
		{
			get
			{
				IL.DelegateBridge hotfix = __Hotfix_get_StateName;
				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp33(this);
				}
				return m_stateName;
			}

			private set
			{
				IL.DelegateBridge hotfix = __Hotfix_set_StateName;
				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_stateName = value;
			}
		}

		public object ItemInfo
		{
			get
			{
				IL.DelegateBridge hotfix = __Hotfix_get_ItemInfo;
				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp1403(this);
				}
				return m_itemInfo;
			}
			private set
			{
				IL.DelegateBridge hotfix = __Hotfix_set_ItemInfo;
				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}
				m_itemInfo = value;
			}
		}

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_itemStateCtrl;
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_itemClickButton;
		[AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_itemRedPointGo;
		/// <summary>
		/// This controller receives the name of a SubRankType value as its state, so its state
		/// names have to match those enum names.
		/// </summary>
		[AutoBind("./RewardIcon/BGImage", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_itemSubRankLevelStateCtrl;
		[AutoBind("./RewardIcon/ItemIconImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_itemIconImage;
		[AutoBind("./RewardIcon/NumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_itemCountText;
		[AutoBind("./RewardIcon/RewardText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_itemthresholdValue;

		public void UpdateInformationPointItem(
			string state,
			GuildInformationPointBenefitsInfo informationPointInfo,
			Dictionary<string, UnityEngine.Object> resDict)
		{
			IL.DelegateBridge hotfix = __Hotfix_UpdateInformationPointItem_1;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp37(this, state, informationPointInfo, resDict);
				return;
			}
			StateName = state;
			ItemInfo = informationPointInfo;
			m_itemStateCtrl.SetToUIStateExtra(state, false, true, null);
			// The comparison is exact and case-sensitive, so any other state string hides the red
			// point.
			bool canReceive = "CanReceive" == state;
			UnityUtil.SetGameObjectActive(m_itemRedPointGo, canReceive);
			// Only the first entry of m_itemList is shown, and an empty list makes this indexing
			// throw.
			SimpleItemInfoWithCount item = informationPointInfo.m_itemList[0];
			// The same config object feeds both the sub-rank lookup and the icon path, so it is
			// fetched once here.
			object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(item.m_itemType, item.m_id);
			SubRankType subRank = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfig);
			// The enum value's name is used directly as the state name for the sub-rank frame.
			string subRankState = subRank.ToString();
			string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.m_itemType, itemConfig);
			int count = item.m_count;
			m_itemSubRankLevelStateCtrl.SetToUIStateExtra(subRankState, true, true, null);
			// The icon sprite is looked up in the caller-supplied resDict under the path built
			// above.
			m_itemIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
			m_itemCountText.text = count.ToString();
			// Here the threshold comes straight from the record, while the config overload reads
			// it from CondParameterList.
			m_itemthresholdValue.text = informationPointInfo.m_informationPointThresholdValue.ToString();
		}

		public void UpdateInformationPointItem(
			string state,
			ConfigDataGuildBenefitsConfigInfo defaultInfo,
			Dictionary<string, UnityEngine.Object> resDict)
		{
			IL.DelegateBridge hotfix = __Hotfix_UpdateInformationPointItem_0;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp37(this, state, defaultInfo, resDict);
				return;
			}
			StateName = state;
			ItemInfo = defaultInfo;
			m_itemStateCtrl.SetToUIStateExtra(state, false, true, null);
			bool canReceive = "CanReceive" == state;
			UnityUtil.SetGameObjectActive(m_itemRedPointGo, canReceive);
			// Only the first benefit is displayed. P1 is cast to StoreItemType and P2 is used as
			// the item id for the config lookup.
			QuestRewardInfo reward = defaultInfo.Benefits[0];
			object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)reward.P1, reward.P2);
			SubRankType subRank = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfig);
			string subRankState = subRank.ToString();
			// Unlike the other overload, the icon path and the count text come from QuestUIHelper
			// working on the reward, not from the item config.
			string iconPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
			m_itemSubRankLevelStateCtrl.SetToUIStateExtra(subRankState, true, true, null);
			m_itemIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
			m_itemCountText.text = QuestUIHelper.GetRewardValueWithInfo(reward);
			// The threshold is the first condition parameter, and an empty list makes this
			// indexing throw.
			int thresholdValue = defaultInfo.CondParameterList[0];
			m_itemthresholdValue.text = thresholdValue.ToString();
		}

		protected override void OnBindFiledsCompleted()
		{
			IL.DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp1(this);
				return;
			}
			// This flag is set before the base call, so it is already set when the base method
			// runs.
			this.AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
		}

		public GuildBenefitsInformationPointItemUIController()
		{
		}
	}
}

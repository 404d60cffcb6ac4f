/*
 * Renders one reward cell inside a scrolling list of rewards. The cell controller on the same
 * object tracks the cell's index and raises its fill and click events; this class only forwards
 * subscriptions to it. UpdateRewardItem turns a quest reward (item, currency or character) into a
 * single store-item form, looks up its config data once, and uses that config to set the icon,
 * rank frame, name and count. All sprites come from the caller's resource dictionary.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public sealed class WeeklyGiftPackageRewardItemUIController : UIControllerBase
	{
		private const int MaxShowNameLength = 10;
		
		/// <summary>
		/// The cell controller on this same object. It is handed this controller in Init and is the
		/// source of the events and the index used below.
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit)]
		public ScrollItemBaseUIController m_scrollItemCtrl;
		
		[AutoBind("./DescText", AutoBindAttribute.InitState.NotInit)]
		public UnityEngine.UI.Text DescText;

		[AutoBind("./ValueText", AutoBindAttribute.InitState.NotInit)]
		public UnityEngine.UI.Text ValueText;

		[AutoBind("./ItemIcon", AutoBindAttribute.InitState.NotInit)]
		public UnityEngine.UI.Image ItemIcon;

		[AutoBind("./SubRank", AutoBindAttribute.InitState.NotInit)]
		public UnityEngine.UI.Image SubRank;

		public void Init()
		{
			m_scrollItemCtrl.Init(this, true);
		}

		public void RegisterItemNeedFillEvent(Action<UIControllerBase> onItemFill)
		{
			m_scrollItemCtrl.EventOnUIItemNeedFill += onItemFill;
		}

		public void UnRegistItemNeedFillEvent(Action<UIControllerBase> onItemFill)
		{
			m_scrollItemCtrl.EventOnUIItemNeedFill -= onItemFill;
		}

		public void RegisterItemClickEvent(Action<UIControllerBase> onItemClick)
		{
			m_scrollItemCtrl.EventOnUIItemClick += onItemClick;
		}

		public void UnregisterItemClickEvent(Action<UIControllerBase> onItemClick)
		{
			m_scrollItemCtrl.EventOnUIItemClick -= onItemClick;
		}

		/// <summary>
		/// The config object fetched here feeds the icon path, the sub-rank level and the name key,
		/// so all three describe the same config entry. The sprites are read from resDict rather
		/// than loaded here.
		/// </summary>
		public void UpdateRewardItem(QuestRewardInfo rewardInfo, Dictionary<string, UnityEngine.Object> resDict)
		{
			// 奖励类型可能是 物品, 货币, 角色
			// 转换为 奖励 统一表示
			FakeLBStoreItem itemInfo = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
			object itemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.GetItemType(), itemInfo.GetConfgId());
			var itemTypeIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemInfo.GetItemType(), itemConfigInfo);
			// The icon and the sub-rank frame pass different final flags to the same cache lookup.
			var itemIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemTypeIconPath, true);
			ItemIcon.sprite = itemIconSprite;

			// 按照需求，兑换道具的图标直接显示对应 样式图片的 底板上， 所以添加字段 获取 样式图片的 txt
			// 根据 itemInfo ，配置表信息 获取 样式图片的 txt字段信息
			var subRank = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigInfo);
			var subRankSpritePath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(subRank);
			var subRankSprite = CommonUIUtil.GetSpriteFromCache(resDict, subRankSpritePath, false);
			SubRank.sprite = subRankSprite;

			var itemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.GetItemType(), itemConfigInfo));
			DescText.text = itemName;
			// Currency and guild trade money use the abbreviated unit format. Every other reward
			// type shows its full integer count.
			if (rewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency
				|| rewardInfo.RewardType == QuestRewardType.QuestRewardType_GuildTradeMoney)
			{
				// 货币显示缩写数量
				ValueText.text = StringFormatUtil.ConvertCountToUnitString(itemInfo.GetItemCount(), DigitFormatUtil.DigitFormatType.Abbreviation);
			}
			else
			{
				ValueText.text = itemInfo.GetItemCount().ToString();
			}
		}

		/// <summary>
		/// The index is assigned by the looping scroll list and points into the owner's data list.
		/// </summary>
		public int GetItemIndex()
		{
			return m_scrollItemCtrl.ItemIndex;
		}

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
		}

		public override void Clear()
		{
			base.Clear();
		}
	}
}

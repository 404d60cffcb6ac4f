/*
 * Shows one special gift package as a ship-style shop entry: title, background art, discount,
 * total currency value, store price, feature rows, reward rows and a live countdown to the
 * package's expiry. Update4GiftPackageShipItem fills every static part from the package's config
 * and the recharge goods data, then hands the reward and feature lists to pooled child
 * controllers. The pools are built once, when binding completes, so child rows can be fetched from
 * the shared EasyObjectPool. Update then refreshes the countdown from server time. Reward row
 * clicks come back through OnRewardItemClick and are re-raised as EventOnRewardItemIconClick with
 * the package and an anchor position.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public sealed class SpecialGiftPackageShipItemUIController : UIControllerBase
	{
		/// <summary>
		/// Server time after which Update next refreshes the countdown; it throttles refreshes to
		/// about once per second.
		/// </summary>
		private DateTime m_nextUpdateTime;

		/// <summary>
		/// Server time after which the day part of the countdown is recomputed, set so it comes due
		/// when the remaining day count would change.
		/// </summary>
		private DateTime m_nextUpdateDayTime;

		private Dictionary<string, UnityEngine.Object> m_resDict;

		private LBRechargeGiftPackage m_lbGiftPackage;

		private const string RewardItemName = "RewardItem";

		private const string FeatureItemName = "FeatureItem";

		private Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3> ActionOnRewardItemIconClick;

		private readonly List<SpecialGiftPackageFeatureInfoUIController> m_featureInfoCtrlList = new List<SpecialGiftPackageFeatureInfoUIController>();

		private readonly List<SpecialGiftPackageShipRewardItemUIController> m_rewardItemCtrlList = new List<SpecialGiftPackageShipRewardItemUIController>();

		[AutoBind("./SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
		public Transform SimpleInfoDummy;

		[AutoBind("./DiscountGroup/OffText", AutoBindAttribute.InitState.NotInit, false)]
		private Text DescText;

		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		private EasyObjectPool EasyObjectPool;

		[AutoBind("./BuyCountLimitText/TimeLeftLimit", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject TimeLeftLimitRoot;

		[AutoBind("./FeatureInfoItemGroup", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform FeatureInfoItemRoot;

		[AutoBind("./BuyButton/PriceText", AutoBindAttribute.InitState.NotInit, false)]
		public Text BuyButtonPriceText;

		[AutoBind("./BuyButton/IocnGroup/IconText", AutoBindAttribute.InitState.NotInit, false)]
		public Text BuyButtonCurrencyText;

		[AutoBind("./BuyButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx BuyButton;

		[AutoBind("./TotalValueGroup/TitleText/TotalValueText", AutoBindAttribute.InitState.NotInit, false)]
		public Text TotalValueText;

		[AutoBind("./DiscountGroup/DiscountNumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text DiscountNumberText;

		[AutoBind("./BuyCountLimitText", AutoBindAttribute.InitState.NotInit, false)]
		public Text BuyCountLimitText;

		[AutoBind("./BuyCountLimitText/TimeLeftLimit/TimeLeftLimitDayText", AutoBindAttribute.InitState.NotInit, false)]
		public Text TimeLeftLimitDayText;

		[AutoBind("./BuyCountLimitText/TimeLeftLimit/TimeLeftLimitDayText/TimeLeftLimitText", AutoBindAttribute.InitState.NotInit, false)]
		public FrequentChangeText TimeLeftLimitText;

		[AutoBind("./TileText", AutoBindAttribute.InitState.NotInit, false)]
		public Text TileText;

		[AutoBind("./BgImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image BgImage;

		[AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
		private RectTransform m_rewardItemRoot;

		/// <summary>
		/// Explicit accessors combine handlers into the private delegate, which OnRewardItemClick
		/// invokes.
		/// </summary>
		public event Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3> EventOnRewardItemIconClick
		{
			add
			{
				ActionOnRewardItemIconClick = (Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3>)Delegate.Combine(ActionOnRewardItemIconClick, value);
			}
			remove
			{
				ActionOnRewardItemIconClick = (Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3>)Delegate.Remove(ActionOnRewardItemIconClick, value);
			}
		}

		public SpecialGiftPackageShipItemUIController()
		{
		}

		/// <summary>
		/// Stores the package and resource cache for later use by Update and the child rows, then
		/// fills every label from config and goods data.
		/// </summary>
		public void Update4GiftPackageShipItem(LBRechargeGiftPackage giftPackage, Dictionary<string, UnityEngine.Object> resDict)
		{
			m_lbGiftPackage = giftPackage;
			m_resDict = resDict;
			// Resetting both timers to MinValue makes the next Update refresh the countdown and
			// day text at once for the new package.
			m_nextUpdateTime = DateTime.MinValue;
			m_nextUpdateDayTime = DateTime.MinValue;
			ConfigDataGiftPackageInfo confInfo = giftPackage.m_confInfo;
			RechargeGiftPackageInfo readonlyInfo = giftPackage.m_readonlyInfo;
			TileText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confInfo.NameStrKey);
			string iconSpriteResFullPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", confInfo.IconResPath);
			BgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteResFullPath, true);
			// A package that is not permanent is only logged; the rest of the setup still runs.
			if (confInfo.BuyCountLimitType != GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Permanent)
			{
				Debug.LogError("SpecialGiftPackageNormalItemUIController.Update4GiftPackageNormalItem InValid Style");
			}
			DiscountNumberText.text = confInfo.Discount.ToString();
			// The total value shown is P2 of the first currency entry in the display content, or
			// empty text if there is none.
			QuestRewardInfo questRewardInfo = ListUtility.FindOne(confInfo.GiftPackageContent4Display, (QuestRewardInfo content) => content.RewardType == QuestRewardType.QuestRewardType_Currency);
			TotalValueText.text = questRewardInfo != null ? questRewardInfo.P2.ToString() : string.Empty;
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			LogicBlockClientSdkInterface lBSdkInterface = projectXPlayerContext.GetLBSdkInterface();
			RechargeGoodsInfo rechargeGoodsInfo = lBSdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.GiftPackage, readonlyInfo.m_id);
			// With no goods info, the price and currency labels keep whatever text they had
			// before.
			if (rechargeGoodsInfo != null)
			{
				BuyButtonPriceText.text = StringFormatUtil.ConvertFloatToRemain2BehindPointString((float)rechargeGoodsInfo.m_displayPrice);
				BuyButtonCurrencyText.text = rechargeGoodsInfo.m_displayCurrency;
			}
			DescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confInfo.DescStrKey);
			UpdatePackageContent(confInfo.GiftPackageContent4Display, confInfo.GiftPackageContentDesc);
			UpdateFeatureInfo(confInfo.FeatureList);
		}

		public Vector3 GetSimpleInfoIconPosition()
		{
			return SimpleInfoDummy.position;
		}

		private void OnPoolObjectCreated(string poolInfo, GameObject obj)
		{
			PrefabControllerCreater.CreateAllControllers(obj);
		}

		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Runs each frame, but returns early until a package with readonly info is set and the
		/// one-second throttle has passed.
		/// </summary>
		private void Update()
		{
			if (m_lbGiftPackage == null || m_lbGiftPackage.m_readonlyInfo == null)
			{
				return;
			}
			DateTime currServerTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
			if (!(currServerTime > m_nextUpdateTime))
			{
				return;
			}
			m_nextUpdateTime = currServerTime.AddSeconds(1.0);
			DateTime expireTime = m_lbGiftPackage.m_readonlyInfo.m_expireTime;
			var timeSpan = expireTime.Subtract(currServerTime);
			// Keeps only the hours, minutes and seconds of the remaining time; whole days are
			// shown separately in the day text.
			TimeSpan tempTimeSpan = new TimeSpan(timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			if (currServerTime > m_nextUpdateDayTime)
			{
				// Example: 2 days 3:10:05 left gives a day text of 2 days, and the day text is
				// next recomputed 3:10:05 from now, when the count drops to 1.
				m_nextUpdateDayTime = currServerTime.Add(tempTimeSpan);
				// After expiry the span is negative, so Days clamps to 0 and the day text is
				// cleared.
				int num = Mathf.Clamp(timeSpan.Days, 0, 365);
				if (num == 0)
				{
					TimeLeftLimitDayText.text = string.Empty;
				}
				else
				{
					TimeLeftLimitDayText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(num.ToString(), StringFormatUtil.GetUnitDayString());
				}
			}
			// Once expired, the countdown shows zero instead of a negative span.
			if (expireTime > currServerTime)
			{
				TimeLeftLimitText.SetDateTime(tempTimeSpan, FrequentChangeText.TimeFormat.TimeSpan);
			}
			else
			{
				TimeLeftLimitText.SetDateTime(TimeSpan.FromSeconds(0.0), FrequentChangeText.TimeFormat.TimeSpan);
			}
		}

		/// <summary>
		/// The first reward entry gets no row; rows are built for entries 1 onward, each paired
		/// with the description id at the same index.
		/// </summary>
		private void UpdatePackageContent(List<QuestRewardInfo> rewardInfos, List<int> descIdList)
		{
			// Fewer than two rewards, or a description list of a different length, logs an error
			// and leaves the existing rows as they are.
			if (rewardInfos.Count <= 1 || rewardInfos.Count != descIdList.Count)
			{
				Debug.LogError("礼包奖励物品列表和奖励描述列表个数不匹配！！！");
				return;
			}
			int num = rewardInfos.Count - 1;
			// Prepares exactly Count - 1 pooled rows under the scroll content, so row i - 1 shows
			// reward i.
			CommonUIUtil.PrepareItemForDatas(num, m_rewardItemCtrlList, m_rewardItemRoot, EasyObjectPool, "RewardItem");
			for (int i = 1; i < rewardInfos.Count; i++)
			{
				ConfigDataRechargeRewardItemDesc configDataRechargeRewardItemDesc = ConfigDataHelper.ConfigDataLoader.GetConfigDataRechargeRewardItemDesc(descIdList[i]);
				string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataRechargeRewardItemDesc.NameStrKey);
				m_rewardItemCtrlList[i - 1].UpdateRewardItem(rewardInfos[i], stringInDefaultStringTable, m_resDict);
				// Re-registering on every update is harmless because the row replaces its handler
				// instead of adding to it.
				m_rewardItemCtrlList[i - 1].RegisterClickEvent(OnRewardItemClick);
			}
		}

		/// <summary>
		/// Builds one pooled row per feature id; an id with no config entry is logged and its row
		/// is left with its previous content.
		/// </summary>
		private void UpdateFeatureInfo(List<int> featureList)
		{
			int num = featureList.Count;
			CommonUIUtil.PrepareItemForDatas(num, m_featureInfoCtrlList, FeatureInfoItemRoot, EasyObjectPool, "FeatureItem");
			IConfigDataLoader configDataLoader = ConfigDataHelper.ConfigDataLoader;
			for (int i = 0; i < num; i++)
			{
				ConfigDataGiftPackageFeatureInfo configDataGiftPackageFeatureInfo = configDataLoader.GetConfigDataGiftPackageFeatureInfo(featureList[i]);
				if (configDataGiftPackageFeatureInfo == null)
				{
					Debug.LogError("SpecialGiftPackageShipItemUIController.UpdateFeatureInfo Error To Get Feature Info");
				}
				else
				{
					m_featureInfoCtrlList[i].UpdateFeatureInfo(configDataGiftPackageFeatureInfo, m_resDict);
				}
			}
		}

		/// <summary>
		/// Gives the named pool its prefab from this controller's asset container; the name must
		/// match a pool configured on EasyObjectPool.
		/// </summary>
		private void InitEasyPoolObject(string itemName)
		{
			GameObject assetInContainer = GetAssetInContainer<GameObject>(itemName);
			PoolInfo poolInfoByName = EasyObjectPool.GetPoolInfoByName(itemName);
			poolInfoByName.prefab = assetInContainer;
		}

		private void InitePoolAndScrollView()
		{
			// The creation handler is attached before CreatePools, so every pooled object gets its
			// controllers created as it is instantiated.
			EasyObjectPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
			InitEasyPoolObject("RewardItem");
			InitEasyPoolObject("FeatureItem");
			EasyObjectPool.CreatePools();
		}

		/// <summary>
		/// Runs after the AutoBind fields are assigned, which the pool setup needs because it uses
		/// the bound EasyObjectPool.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			InitePoolAndScrollView();
		}

		/// <summary>
		/// Forwards a row click with the current package and the world position of SimpleInfoDummy,
		/// which listeners can use to place an info popup.
		/// </summary>
		private void OnRewardItemClick(ILBStoreItemClient item)
		{
			if (ActionOnRewardItemIconClick != null)
			{
				ActionOnRewardItemIconClick(m_lbGiftPackage, item, GetSimpleInfoIconPosition());
			}
		}
	}
}
